/*
 * Drives the achievement panel through a lazily created singleton mediator. Init reads every
 * achievement definition through SuccessEffortPanelDataManager.LoadXml and subscribes to the open,
 * close and player-update commands. Load fetches the row prefab; Open loads the SuccessEffort
 * texture bundle, shows a shared black backdrop beneath the panel and skins the panel on first
 * use. Each PlayerInfo_Update recomputes progress for every achievement, whether or not the panel
 * is open, and raises a completion notice for any that reach 1. It then refreshes the panel only
 * if one is currently held.
 */
using UnityEngine;
using UnityEngine.UI;
using valsano;
using valsano.Core;
using RenreVo.core.AssetManagement;
using System;
using System.Collections.Generic;

public class SuccessEffortPanelMediator : BaseMediator
{
    /// <summary>
    /// Created on the first read of Instance, not when the type loads.
    /// </summary>
    static SuccessEffortPanelMediator _instance;
    private SuccessEffortPanel _successEffortPanel;
    private PlayerInfo _playerInfo;
    /// <summary>
    /// Loaded once in Init; handleItem writes progress and current counts back into these same
    /// objects, which the panel then displays.
    /// </summary>
    private List<SuccessEffortPanelData> successEffortPanelDataList;
    private GameObject blackPanel;
    /// <summary>
    /// Row prefab fetched in Load; it stays null if that load fails, and it is handed to the panel
    /// before each UpdateData.
    /// </summary>
    private GameObject prefabs;
    private SuccessEffortPanelDataManager _successEffortPanelDataManager = new SuccessEffortPanelDataManager();

    public static SuccessEffortPanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SuccessEffortPanelMediator();
            }
            return _instance;
        }
    }
    public override void Init()
    {
        base.Init();
        this.Effect = DisplayEffect.Scale;
        // Registers the UI under the name "SuccessEffortPanel" through the singleton, while
        // base.Init above ran on this instance.
        Instance.Init("SuccessEffortPanel", null, null);
        successEffortPanelDataList =  _successEffortPanelDataManager.LoadXml();

        MainCommand.Register("SuccessEffortPanel_Open", () =>
        {
            Open();

            Debug.Log("成就界面打开");
        });
        MainCommand.Register("SuccessEffortPanel_Close", () =>
        {
            Close();

            Debug.Log("成就界面关闭");
        });
        // The handler iterates successEffortPanelDataList, which is loaded above, so the list must
        // be in place before any update can arrive.
        System.Action<object> upDataActionHandler = new System.Action<object>(updataData);
        MainCommand.Register("PlayerInfo_Update", upDataActionHandler);

        // On close the backdrop is hidden, the texture bundle and both objects are passed to
        // Clear, and the panel reference is reset so the next Open fetches and skins the panel
        // again.
        base.ClosedAction = delegate()
        {
            this.blackPanel.SetActive(false);
            Clear(new string[]{"Assets/Resources/Textures/SuccessEffort"}, new GameObject[] {_successEffortPanel.gameObject,blackPanel.gameObject});
            _successEffortPanel = null;
        };
    }
    /// <summary>
    /// Extends the base load: once it finishes, the row prefab is fetched from the UI bundle.
    /// completed runs on success and on failure alike, so a failed prefab load does not stall
    /// whatever waits on Load.
    /// </summary>
    public override void Load(Action completed)
    {
        base.Load(() =>
        {
            AssetManagement.LoadAssetAsync("Assets/ks/Resources/Prefabs/UI", ar =>
            {
                if (!ar.isDone)
                {
                    UnityEngine.Debug.Log("正在加载 SuccessEffortPanelItem" + " url=" + ar.URL);
                }
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        // 资源已加载
                        prefabs = ar.Get<GameObject>("SuccessEffortPanelItem");
                        completed();
                    }
                    else
                    {
                        // 资源加载失败
                        UnityEngine.Debug.LogError("加载 SuccessEffortPanelItem 失败：" + ar.Error + " url: " + ar.URL);
                        completed();
                    }
                }
            });
        });
    }
    /// <summary>
    /// Nothing is shown until the texture bundle has loaded; on error only a log is written and the
    /// panel is not opened.
    /// </summary>
    public override void Open()
    {
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/SuccessEffort", ar =>
        {
            if (!ar.isDone)
            {
                UnityEngine.Debug.Log("正在加载 新店开张 url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    if (blackPanel == null)
                    {
                        // The backdrop is created once and reused across later opens.
                        blackPanel = BlackPanelMediator.Instance.OpenNew();
                    }
                    blackPanel.SetActive(true);
                    base.Open();
                    // The backdrop moves to the end first and the panel after it, so the panel
                    // renders above the backdrop.
                    blackPanel.transform.SetAsLastSibling();
                    CurrentUI.transform.SetAsLastSibling();

                    // Skinning runs only on the first open, and again after a close has cleared
                    // the reference.
                    if (_successEffortPanel == null)
                    {
                        _successEffortPanel = CurrentUI.GetComponent<SuccessEffortPanel>();
                        _successEffortPanel.transform.GetChild(0).GetComponent<Image>().sprite = ar.Get<Sprite>("chengjiu-1");
                        _successEffortPanel.transform.GetChild(1).GetComponent<Image>().sprite = ar.Get<Sprite>("成就");
                        // bg sprite
                        _successEffortPanel.bgSprites[0] = ar.Get<Sprite>("btn");
                        _successEffortPanel.bgSprites[1] = ar.Get<Sprite>("btn-1");
                        
                        // btn1 sprite
                        _successEffortPanel.btn1Sprites[0] = ar.Get<Sprite>("jiangz-1");
                        _successEffortPanel.btn1Sprites[1] = ar.Get<Sprite>("jiangz-2");
                        // btn2 sprite
                        _successEffortPanel.btn2Sprites[0] = ar.Get<Sprite>("jiangp-1");
                        _successEffortPanel.btn2Sprites[1] = ar.Get<Sprite>("jiangp-2");
                        // btn3 sprite
                        _successEffortPanel.btn3Sprites[0] = ar.Get<Sprite>("jiangb-1");
                        _successEffortPanel.btn3Sprites[1] = ar.Get<Sprite>("jiangb-2");
                        // btn4 sprite
                        _successEffortPanel.btn4Sprites[0] = ar.Get<Sprite>("zhanlip-1");
                        _successEffortPanel.btn4Sprites[1] = ar.Get<Sprite>("zhanlip-2");

                        // The first tab gets bgSprites[0] while the other three get bgSprites[1];
                        // every tab icon starts on its index-0 sprite.
                        _successEffortPanel.BarPanelButton1.image.sprite = _successEffortPanel.bgSprites[0];
                        _successEffortPanel.BarPanelButton1.transform.GetChild(0).GetComponent<Image>().sprite = _successEffortPanel.btn1Sprites[0];

                        _successEffortPanel.BarPanelButton2.image.sprite = _successEffortPanel.bgSprites[1];
                        _successEffortPanel.BarPanelButton2.transform.GetChild(0).GetComponent<Image>().sprite = _successEffortPanel.btn2Sprites[0];

                        _successEffortPanel.BarPanelButton3.image.sprite = _successEffortPanel.bgSprites[1];
                        _successEffortPanel.BarPanelButton3.transform.GetChild(0).GetComponent<Image>().sprite = _successEffortPanel.btn3Sprites[0];

                        _successEffortPanel.BarPanelButton4.image.sprite = _successEffortPanel.bgSprites[1];
                        _successEffortPanel.BarPanelButton4.transform.GetChild(0).GetComponent<Image>().sprite = _successEffortPanel.btn4Sprites[0];

                        // child背景图
                        _successEffortPanel.BarPanelButton1.transform.parent.GetComponent<Image>().sprite = ar.Get<Sprite>("hei");
                        _successEffortPanel.BarPanelButton1.transform.parent.parent.GetComponent<Image>().sprite = ar.Get<Sprite>("hei");
                    }

                    _successEffortPanel.prefabs = prefabs;
                    // Passes whatever _playerInfo the last PlayerInfo_Update supplied.
                    _successEffortPanel.UpdateData(_playerInfo, successEffortPanelDataList);
                }
                else
                {
                    UnityEngine.Debug.LogError("加载 新店开张 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });
    }

    /// <summary>
    /// Casts with as, so an argument that isn't a PlayerInfo leaves _playerInfo null.
    /// </summary>
    private void updataData(object playerInfo)
    {
        _playerInfo = playerInfo as PlayerInfo;

        // Progress is recomputed for every achievement before the panel check, so completion
        // notices still fire while the panel is closed.
        for (int i = 0; i < successEffortPanelDataList.Count; i++)
        {
            SuccessEffortPanelData data = successEffortPanelDataList[i];
            handleItem(data);
        }

        if (_successEffortPanel == null)
        {
            return;
        }

        _successEffortPanel.prefabs = prefabs;
        _successEffortPanel.UpdateData(_playerInfo, successEffortPanelDataList);
    }

    private void handleItem(SuccessEffortPanelData data)
    {
        if (data.id == 310)
        {
            // Ranking 1 gives progress 1, ranking 6 gives 1 - 5/25 = 0.8, and ranking 26 gives 0;
            // only rank 1 counts as complete.
            data.progress = 1 - (float)(_playerInfo.Ranking-1) / 25f;

            if (data.progress == 1)
            {
                successEffortCompleted(data);
            }
        }
        else if (data.id == 102 || data.id == 202 || data.id == 302)
        {
            // The ratio of burned money to the target, kept as a LargeValue. Above 1 it is capped
            // at 1; otherwise it is converted to double, and a conversion that throws is treated
            // as 1. Example: 5,000 burned against a 20,000 target gives 0.25.
            valsano.Core.LargeValue c = _playerInfo.CumulativeBurnedMoney / data.num;
            double t = 0;
            if (c > 1)
            {
                t = 1;
            }
            else
            {
                try
                {
                    t = (double)c;
                }
                catch (Exception e)
                {
                    t = 1;
                }
            }
            data.progress = (float)t;
            // The raw burned amount is stored next to the ratio in currnumLV.
            data.currnumLV = _playerInfo.CumulativeBurnedMoney;

            if (t == 1)
            {
                successEffortCompleted(data);
            }
        }
        else
        {
            data.currnum = getCurrentNum(data);
            // Counter over target, clamped to the range 0 to 1: 3 of 10 gives 0.3 and 12 of 10
            // gives 1.
            float p = (float)((double)data.currnum / (double)data.num);
            if (p > 1)
            {
                p = 1;
            }
            if (p < 0)
            {
                p = 0;
            }
            data.progress = p;

            if (p == 1)
            {
                successEffortCompleted(data);
            }
        }
    }
    /// <summary>
    /// Maps an achievement id to the PlayerInfo counter it tracks; ids sharing their last two
    /// digits across the 100, 200 and 300 ranges mostly share a counter. Ids above 400 score 1 once
    /// their title is in AlreadyReceivedInfomationInRankPanelPlayerList, and 0 otherwise. Any id
    /// that is not listed and not above 400 scores 0.
    /// </summary>
    private int getCurrentNum(SuccessEffortPanelData data)
    {
        switch (data.id)
        {
            case 101:
            case 201:
                // Counts the shops whose IsLock is false.
                int i1 = 0;
                foreach(KeyValuePair<int, ShopData> kvp in _playerInfo.CurrentShopDataDic)
                {
                    if (!kvp.Value.IsLock)
                    {
                        i1 += 1;
                    }
                }
                return i1;
            case 103:
            case 203:
            case 303:
                return _playerInfo.AllLevelSum;
            case 104:
            case 204:
            case 304:
                return _playerInfo.LookADSVideoTimesSum;
            case 105:
            case 205:
            case 305:
                return _playerInfo.InverstTimes;
            case 106:
            case 206:
            case 306:
                return _playerInfo.TargetCompletedTimesSum;
            case 107:
            case 207:
            case 307:
                return (int)_playerInfo.HaiTianPartyNumber;
            case 108:
            case 208:
            case 308:
                return (int)_playerInfo.BaiJiaTianTuanNumber;
            case 109:
                return _playerInfo.GetLiveMoveGainTimesSum;
            case 209:
                return _playerInfo.IntoLiveGameTimesSum;
            case 309:
                return _playerInfo.GetLiveGameFirstTimesSum;
            case 110:
                return _playerInfo.MoveGetTuiHeiSuTimesSum;
            case 210:
                return _playerInfo.MoveLanFanQieTimeSum;
            case 310:
                return (int)_playerInfo.Ranking;
            default:
                if (data.id > 400)
                {
                    if (_playerInfo.AlreadyReceivedInfomationInRankPanelPlayerList.Contains(data.title))
                    {
                        return 1;
                    }
                    return 0;
                }
                return 0;
        }
    }

    /// <summary>
    /// Runs on every update where progress is 1; the check against
    /// AlreadyCompletedSuccessEffortList is what keeps a completed id from sending the command and
    /// tip again.
    /// </summary>
    private void successEffortCompleted(SuccessEffortPanelData data)
    {
        if (!_playerInfo.AlreadyCompletedSuccessEffortList.Contains(data.id))
        {
            MainCommand.Send("PlayInfo_SuccessEffortCompleted", data);
            string bufferDes = string.Empty;
            // A shopID below 11 names a single shop from CurrentShopDataDic; 11 and above read
            // "全体公司", matching the row's bonus text.
            if (data.shopID < 11)
            {
                bufferDes = _playerInfo.CurrentShopDataDic[data.shopID].Name;
            }
            else
            {
                bufferDes = "全体公司";
            }
            string tipText = "成就：" + data.title + "\n" + bufferDes + "\n价格×" + data.buffer;
            Debug.Log("达成 " + tipText);

            // The tip is sent only after the icon bundle loads, using the sprite named after the
            // achievement id; if the load fails, no tip appears.
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/SuccessEffort/图标", ar =>
            {
                if (!ar.isDone)
                {
                    UnityEngine.Debug.Log("正在加载 chengjiu url=" + ar.URL);
                }
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        Sprite sp = ar.Get<Sprite>(data.id.ToString());
                        MainCommand.Send("TargetTips_Open",new TargetTipsData(){TipsText = tipText, TipsLogoSprite = sp,AutoDestroy = true});
                    }
                    else
                    {
                        // 资源加载失败
                        UnityEngine.Debug.LogError("加载 chengjiu 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });
        }
    }
}
