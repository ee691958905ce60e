/*
 * Schedules and shows random events. Once player info has arrived and tutorial 6 is done, a
 * coroutine waits, picks one eligible event by weight and opens the panel over a black backdrop.
 * Closing the panel schedules the next event, so events come one at a time, and a roll that finds
 * nothing falls back to start to retry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using valsano.Core;

/// <summary>
/// 随机事件Panel
/// </summary>
public class RandomPanelMediator : BaseMediator
{
    private static RandomPanelMediator _instance;
    private RandomPanel _randomPanel;
    private List<RandomEventData> _randomEventDataList;
    RandomEventDataManager _randomEventDataManager = new RandomEventDataManager();
    PlayerInfo _playerInfo;
    /// <summary>
    /// Last event shown, kept so a PlayerInfo_Update can refresh the open panel with it.
    /// </summary>
    RandomEventData randomEventData;
    private GameObject blackPanel;
    public static float EventTimeInterval = 180f;
    /// <summary>
    /// Counts RunRandomLogic calls; once it reaches 1, delay ignores the time it is given.
    /// </summary>
    public int RandomTime = 0;

    public static RandomPanelMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RandomPanelMediator();
            }
            return _instance;
        }
    }
    public override void Init()
    {
        base.Init();
        Instance.Init("RandomPanel", null);
        _randomEventDataList = _randomEventDataManager.LoadRandomEventXml();
        MainCommand.Register("RandomEventPanel_CloseButton_Clicked", () =>
        {
            Close(true);
            Debug.Log("随机事件界面关闭");
            Main.Instance.StartCoroutine(delay(EventTimeInterval, RunRandomLogic));
        });
        MainCommand.Register("PlayerInfo_Update", updataData);
        ClosedAction = () =>
        {
            blackPanel.SetActive(false);

        };
        start();

    }
    /// <summary>
    /// Polls once per second until player info is cached and tutorial 6 is done, then waits
    /// EventTimeInterval before the first roll.
    /// </summary>
    private void start()
    {
        if (_playerInfo == null || !_playerInfo.Tutorial_6_IsCompleted)
        {
            Main.Instance.StartCoroutine(delay(1, start));
        }
        else
        {
            Main.Instance.StartCoroutine(delay(EventTimeInterval, RunRandomLogic));
        }
    }

    private void updataData(object playerInfo)
    {
        _playerInfo = playerInfo as PlayerInfo;
        if (_randomPanel == null)
        {
            return;
        }
        _randomPanel.RandomPanelUpdateData(_playerInfo, randomEventData);
    }

    public void Open(RandomEventData data)
    {
        MainCommand.Send("RandomEventPanel_Open");
        //黑色背景
        if (blackPanel == null)
        {
            blackPanel = BlackPanelMediator.Instance.OpenNew();
        }
        blackPanel.SetActive(true);
        base.Open();
        // Moving the backdrop last and then the panel last leaves the panel on top with the
        // backdrop just beneath it.
        blackPanel.transform.SetAsLastSibling();
        CurrentUI.transform.SetAsLastSibling();
        if (_randomPanel == null)
        {
            _randomPanel = CurrentUI.GetComponent<RandomPanel>();
        }
        _randomPanel.RandomPanelUpdateData(_playerInfo, data);

    }

    public void RunRandomLogic()
    {
        RandomTime++;
        List<RandomEventData> allevents = new List<RandomEventData>();
        // Events with ShopID 0 are always eligible; others are eligible only while that shop is
        // unlocked in the player's shop table.
        _randomEventDataList.ForEach((e) =>
        {
            if (e.ShopID == 0)
                allevents.Add(e);
            else
            {
                if (_playerInfo.CurrentShopDataDic[e.ShopID].IsLock == false)
                    allevents.Add(e);
            }
        });

        if (allevents.Count != 0)
        {
            // Groups eligible events by their exact weight value, because the roll below looks up
            // the groups by the keys 10, 40 and 50.
            Dictionary<float, List<RandomEventData>> _dic = new Dictionary<float, List<RandomEventData>>();
            foreach (var item in allevents)
            {
                if (_dic.ContainsKey(item.Weights))
                {
                    _dic[item.Weights].Add(item);
                }
                else
                {
                    var temp = new List<RandomEventData>();
                    temp.Add(item);
                    _dic[item.Weights] = temp;
                }
            }
            var min = 1;
            var max = 101;
            // Integer Range excludes max, so num is 1 to 100. A roll of 1-10 (10%) picks the
            // weight-10 group, 11-50 (40%) the weight-40 group and 51-100 (50%) the weight-50
            // group; for example, num 37 selects weight 40.
            var num = UnityEngine.Random.Range(min, max);
            List<RandomEventData> result = null;
            if (1 <= num && num <= 10)
            {
                _dic.TryGetValue(10, out result);
            }
            else if (11 <= num && num <= 50)
            {
                _dic.TryGetValue(40, out result);
            }
            else if (51 <= num && num <= 100)
            {
                _dic.TryGetValue(50, out result);
            }
            // No eligible event carries the rolled weight, so nothing is shown this round and
            // start schedules another attempt.
            if (result == null)
            {
                start();
                return;
            }
            num = UnityEngine.Random.Range(0, result.Count);
            RandomEventData dataItem = result[num];

            if (dataItem.ShopID == 0)
            {
                // The shown amount is earnings per second times the magnitude of CoinEffect; for
                // example, 20 per second and a CoinEffect of -30 gives 600.
                dataItem.ShowCoinStr = (_playerInfo.EarningsPerSecond * Math.Abs(dataItem.CoinEffect)).ToViewString();
            }
            randomEventData = dataItem;
            Open(dataItem);
            Debug.Log("触发一个随机事件: " + dataItem.Name);
        }
        else
        {
            start();
        }
    }
    IEnumerator delay(float time, Action action)
    {
        if (RandomTime >= 1)
        {
            // After the first roll, every wait becomes 180 to 300 whole seconds, including start's
            // 1-second polls. Realtime waiting ignores Time.timeScale.
            time = UnityEngine.Random.Range(180, 301);
        }
        yield return new WaitForSecondsRealtime(time);
        action();
    }
}
