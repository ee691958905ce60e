/*
 * Singleton mediator that shows the panel by loading its texture bundle asynchronously, applies
 * sprites on first bind, and pushes player data into it. Figure levels, lastDay and AdTimes
 * persist through PlayerPrefs. On the first update, updataData loads the figure list, reads the
 * saved values and copies eleven levels into the player info. Later updates only refresh the panel
 * if it is bound. Closing hides the panel's first child, releases the bundle and the panel object,
 * and drops the cached panel so the next open rebinds and reapplies its sprites.
 */
using valsano.Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using RenreVo.core.AssetManagement;

public class BaiJiaTianTuanPanelMeidiator : BaseMediator
{
    static BaiJiaTianTuanPanelMeidiator _instance;

    BaiJiaTianTuanPanel _baiJiaTianTuanPanel;

    PlayerInfo _playerInfo;

    public static BaiJiaTianTuanPanelMeidiator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BaiJiaTianTuanPanelMeidiator();
            }
            return _instance;
        }
    }
    public List<Figure> figureList;

    public int lastDay;

    /// <summary>
    /// Starts at 3. ReadSave overwrites it and also falls back to 3 when nothing is stored.
    /// </summary>
    public int AdTimes = 3;

    public bool sssave = false;
    public override void Init()
    {
        base.Init();
        Init("BaiJiaTianTuanPanel");
        Effect = DisplayEffect.ExpandHorizontally;

        // Bound as Action<object> so the handler receives whatever object is sent with
        // PlayerInfo_Update.
        Action<object> updataDataHandle = updataData;
        MainCommand.Register("PlayerInfo_Update", updataDataHandle);

        MainCommand.Register("DownBtnPanel_BaijiaTianTuanButton_Clicked", () =>
        {
            Open();
            Debug.Log("败家天团界面打开");
        });

        MainCommand.Register("BaiJiaTianTuanPanel_Close", () =>
        {
            Close();
            Debug.Log("败家天团界面关闭");
        });

        // The panel reference is cleared last, after it has been used for the ad close and Clear,
        // so the next Open fetches the component again.
        ClosedAction = ()=>
        {
            CurrentUI.transform.GetChild(0).gameObject.SetActive(false);
            _baiJiaTianTuanPanel.WatchTianTuanAd.CloseBaiJiaTianTuan();
            Clear(new string[]
            {
                "Assets/Resources/Textures/败家天团"
            },
                new GameObject[]
                {
                    _baiJiaTianTuanPanel.gameObject
                });
            _baiJiaTianTuanPanel = null;
        };

    }

    public override void Open()
    {
        // All UI work happens in the callback. Calls made before completion only log the URL.
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/败家天团", delegate (AssetRequestAsync __ar)
        {
            if (!__ar.isDone)
            {
                Debug.Log("正在加载 度假村和新店开张通用 url=" + __ar.URL);
            }
            if (__ar.isDone)
            {
                if (string.IsNullOrEmpty(__ar.Error))
                {
                    if (CurrentUI == null)
                        CurrentUI = GameObject.Find("BaiJiaTianTuanPanel");

                    base.Open();
                    CurrentUI.transform.GetChild(0).gameObject.SetActive(true);

                    // Forces the object's name back so later lookups by this name keep matching
                    // it.
                    if (CurrentUI.name != "BaiJiaTianTuanPanel")
                        CurrentUI.name = "BaiJiaTianTuanPanel";

                    if (_baiJiaTianTuanPanel == null)
                    {
                        _baiJiaTianTuanPanel = CurrentUI.GetComponent<BaiJiaTianTuanPanel>();

                        _baiJiaTianTuanPanel.BannerBackImage.sprite = __ar.Get<Sprite>("zhaomu");
                        _baiJiaTianTuanPanel.TianTuanNameImage.sprite = __ar.Get<Sprite>("biaoti");
                        _baiJiaTianTuanPanel.TextBackImage.sprite = __ar.Get<Sprite>("yizhaomu");
                        _baiJiaTianTuanPanel.GainTitleImage.sprite = __ar.Get<Sprite>("zhaomutaitou");
                        // The gain text background reuses the banner sprite instead of a separate
                        // asset.
                        _baiJiaTianTuanPanel.GainTextBackImage.sprite = _baiJiaTianTuanPanel.BannerBackImage.sprite;

                        var DiscriptionImage = __ar.Get<Sprite>("mizi-shuxin");
                        var LevelImage = __ar.Get<Sprite>("dengjidi");



                        // Every child of the middle content needs children named Discription and
                        // Level with an Image. A missing one makes Find return null and the
                        // GetComponent call throw.
                        for (int i = 0; i < _baiJiaTianTuanPanel.MiddlePanelContentGameObject.transform.childCount; i++)
                        {
                            var item = _baiJiaTianTuanPanel.MiddlePanelContentGameObject.transform.GetChild(i);
                            item.Find("Discription").GetComponent<UnityEngine.UI.Image>().sprite = DiscriptionImage;
                            item.Find("Level").GetComponent<UnityEngine.UI.Image>().sprite = LevelImage;
                        }

                        // Assigns the same list instance, so level changes made through figureList
                        // are visible to the effect.
                        CurrentUI.GetComponent<TianTuanEffect>().figureList = figureList;
                    }

                    // Refreshes with the last PlayerInfo received. If figureList is still null,
                    // this is also where figures and saved levels load.
                    updataData(_playerInfo);

                    if (_baiJiaTianTuanPanel)
                        _baiJiaTianTuanPanel.WatchTianTuanAd.OpenBaiJiaTianTuan();
                }
                else
                {
                    Debug.LogError("加载 新店开张 失败：" + __ar.Error + " url: " + __ar.URL);
                }
            }
        });
    }

    /// <summary>
    /// Each level is stored as a string under Level plus its index, e.g. the third figure under
    /// Level2.
    /// </summary>
    public void Save() {
        for (int i = 0; i < figureList.Count; i++)
        {
            PlayerPrefs.SetString("Level" + i, figureList[i].Level.ToString());
        }

        PlayerPrefs.SetString("lastDay", lastDay.ToString());

        PlayerPrefs.SetString("AdTimes", AdTimes.ToString());
    }

    /// <summary>
    /// Missing keys fall back to level 1, lastDay 0 and AdTimes 3. Int32.Parse throws on a
    /// non-numeric stored string. figureList must already be loaded.
    /// </summary>
    public void ReadSave() {

        for (int i = 0; i < figureList.Count; i++)
        {
            figureList[i].Level = Int32.Parse(PlayerPrefs.GetString("Level" + i, "1"));
        }

        lastDay = Int32.Parse(PlayerPrefs.GetString("lastDay", "0"));
        AdTimes = Int32.Parse(PlayerPrefs.GetString("AdTimes", "3"));
    }


    void updataData(object playerInfo)
    {

        _playerInfo = playerInfo as PlayerInfo;

        // Loading runs once. figureList stays non-null afterwards, so later updates skip the XML
        // load and the save read.
        if (figureList == null)
        {
            figureList = LoadFigure.LoadXml();
            ReadSave();

            // Copies indices 0 to 10, so both lists need at least eleven entries. For example, i =
            // 1 copies figureList[0] into slot 0.
            for (int i = 1; i <= 11; i++)
            {
                _playerInfo.BaijiaTianTuanLevel[i - 1] = figureList[i - 1].Level;
            }
        }

        // Before the first open, or after close clears the reference, only the cached data
        // changes.
        if (_baiJiaTianTuanPanel == null)
            return;

        _baiJiaTianTuanPanel.UpdateData(_playerInfo);
    }

}
