/*
 * Singleton mediator that shows the rank-up popup on RankingUpPanel_Open and tears it down on
 * RankingUpPanel_Close. Open loads the 排名上升 texture bundle first and builds the UI only after the
 * load succeeds. It skins the panel and hands it the ten digit sprites before UpdateData runs.
 * Player info is cached from PlayerInfo_Update but is pushed only during that setup. Closing hides
 * the backdrop and passes the bundle, backdrop and panel to Clear.
 */
using UnityEngine;
using valsano.Core;
using System.Collections.Generic;
using RenreVo.core.AssetManagement;

/// <summary>
/// RankingUpPanel
/// </summary>
public class RankingUpPanelMediator : BaseMediator
{
    private static RankingUpPanelMediator _instance;
    private RankingUpPanel _RankingUpPanel;
    private PlayerInfo _playerInfo;
    private GameObject blackPanel;
    public static RankingUpPanelMediator Instance
    {
        get { if (_instance == null) { _instance = new RankingUpPanelMediator(); } return _instance; }
    }

    public override void Init()
    {
        base.Init();
        base.Init("RankingUpPanel", null);
        MainCommand.Register("PlayerInfo_Update", updataData);
        MainCommand.Register("RankingUpPanel_Open", () =>
        {
            Open();
            Debug.Log("玩家排名提升界面打开");

        });
        MainCommand.Register("RankingUpPanel_Close", () =>
        {
            Close(true);
            Debug.Log("玩家排名提升界面关闭");

        });
        ClosedAction = () =>
        {
            blackPanel.SetActive(false);
            Clear(
                new string[] { "Assets/Resources/Textures/排行榜/排名上升" },
                new GameObject[] { blackPanel.gameObject, _RankingUpPanel.gameObject }
            );
            // Dropping the reference makes the next Open run the skinning and data setup again.
            _RankingUpPanel = null;
        };
    }

    public override void Open()
    {
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/排行榜/排名上升", ar =>
        {
            if (!ar.isDone)
                Debug.Log("正在加载 排名上升 url=" + ar.URL);
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    //黑色背景
                    if (blackPanel == null)
                    {
                        blackPanel = BlackPanelMediator.Instance.OpenNew();
                    }
                    blackPanel.SetActive(true);
                    // The panel opens only inside the success branch, so a failed load shows
                    // nothing.
                    base.Open();
                    blackPanel.transform.SetAsLastSibling();
                    CurrentUI.transform.SetAsLastSibling();
                    if (_RankingUpPanel == null)
                    {
                        CurrentUI.transform.GetChild(0).GetComponent<RectTransform>().rotation = Quaternion.identity;
                        _RankingUpPanel = CurrentUI.GetComponent<RankingUpPanel>();
                        _RankingUpPanel.gameObject.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = ar.Get<Sprite>("taitou");
                        _RankingUpPanel.gameObject.transform.GetChild(2).GetComponent<UnityEngine.UI.Image>().sprite = ar.Get<Sprite>("diming");
                        List<Sprite> numList = new List<Sprite>();
                        // Sprites named "0" to "9" are stored so that the index equals the digit,
                        // which matches how RankingUpPanel reads them.
                        for (int i = 0; i < 10; i++)
                        {
                            numList.Add(ar.Get<Sprite>(i.ToString()));
                        }
                        _RankingUpPanel.NumberSprites = numList.ToArray();
                        // If no PlayerInfo_Update has arrived yet, _playerInfo is null here.
                        _RankingUpPanel.UpdateData(_playerInfo);
                    }
                    
                }
                else
                    Debug.LogError("加载 排名上升 失败：" + ar.Error + " url: " + ar.URL);
            }
        });

    }
    private void updataData(object playerInfo)
    {
        // Only cached here; the panel receives it on the next Open's setup.
        _playerInfo = playerInfo as PlayerInfo;
    }
}
