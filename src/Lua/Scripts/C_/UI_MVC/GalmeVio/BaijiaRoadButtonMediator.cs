/*
 * Lazily created singleton mediator that drives the "BaijiaRoadButton" object from the first
 * unclaimed goal. On each "PlayerInfo_Update" it caches the PlayerInfo and, one frame later, picks
 * the first item in BaijiaRoadPanelDataList with IsGet false and computes its progress and current
 * value. It then either hides the button when no goal is left, or hands the item to the button and
 * to BaijiaRoadPanelMediator, starting the button's cycle when progress is 1.
 * "BaijiaRoadPanel_Close" stops that cycle a frame later.
 */
using System;
using valsano.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 大地图排行榜
/// </summary>
public class BaijiaRoadButtonMediator : BaseMediator
{
    private static BaijiaRoadButtonMediator _instance;

    public static BaijiaRoadButtonMediator Instance { get { if (_instance == null)_instance = new BaijiaRoadButtonMediator(); return _instance; } }
    /// <summary>
    /// Taken from CurrentUI in Open; it stays null until Open runs, and updataData stops early
    /// while it is null.
    /// </summary>
    BaijiaRoadButton _baijiaRoadButton;
    /// <summary>
    /// 玩家数据
    /// </summary>
    private PlayerInfo _playerInfo;


    public override void Init()
    {
        base.Init();
        Init("BaijiaRoadButton");
        Effect = DisplayEffect.None;

        Action<object> action = new Action<object>(updataData);
        valsano.Core.MainCommand.Register("PlayerInfo_Update", action);

        MainCommand.Register("BaijiaRoadPanel_Close", () =>
        {
            Close();
        });
    }


    /// <summary>
    /// Does not call base.Close, so hideui is unused here; the only effect is stopping the button's
    /// cycle on the next frame.
    /// </summary>
    public override void Close(bool hideui = true)
    {
        Main.Instance.NextFrameRunAction(() =>
        {
            _baijiaRoadButton.StopCycle();            
        });
    }

    public override void Open()
    {
        // Found by scene object name when no UI is assigned yet, so base.Open has a CurrentUI to
        // work with.
        if (this.CurrentUI == null)
        {
            this.CurrentUI = GameObject.Find("BaijiaRoadButton");
        }
        base.Open();

        if (_baijiaRoadButton == null)
        {
            _baijiaRoadButton = this.CurrentUI.GetComponent<BaijiaRoadButton>();
        }
    }

    private void updataData(object playerInfo)
    {
        _playerInfo = (playerInfo as PlayerInfo);

        // The deferred action reads _playerInfo when it runs, so a later update in the same frame
        // supplies the data.
        Main.Instance.NextFrameRunAction(() =>
        {
            BaijiaRoadPanelData data = null;

            // Only the first unclaimed item gets its progress computed; list order decides which
            // goal is shown.
            foreach (var item in _playerInfo.BaijiaRoadPanelDataList)
            {
                if (item.IsGet == false)
                {
                    // 计算进度
                    this.setBaijiaProgressAndCurrValue(item);
                    data = item;
                    break;
                }
            }

            if (_baijiaRoadButton == null)
            {
                return;
            }

            // No unclaimed goal left, so the button is hidden entirely.
            if (data == null)
            {
                _baijiaRoadButton.gameObject.SetActive(false);
            }
            else
            {
                // 更新数据
                _baijiaRoadButton.BaijiaRoadPanelData = data;
                BaijiaRoadPanelMediator.Instance.BaijiaRoadPanelData = data;                

                // 完成进行展开动画 
                if (data.progress ==1)
                {
                    Main.Instance.NextFrameRunAction(() =>
                    {
                        _baijiaRoadButton.Cycle();    
                    });
                }
            }
        });
    }

    /// <summary>
    /// 设置百家之路的进度和当前值
    /// </summary>
    /// <param name="_baijiaRoadPanelData"></param>
    private void setBaijiaProgressAndCurrValue(BaijiaRoadPanelData _baijiaRoadPanelData)
    {
        // Each goal ID reads a different player stat. Progress is usually that stat divided by the
        // item's Value, while some cases set it straight to 0 or 1. An unknown ID leaves both
        // progress and value at 0.
        var currentValue = (valsano.Core.LargeValue)0;
        int Level = 0;
        double progress = 0;
        
        switch (_baijiaRoadPanelData.ID)
        {
            case 1: // 日赚万亿

                // Ranks below 26 count as reached: Ranking 10 gives Level 1 and progress 1 /
                // Value, which is 1 when Value is 1.
                Level = _playerInfo.Ranking < 26 ? 1 : 0;
                progress = Level / _baijiaRoadPanelData.Value;
                currentValue = (valsano.Core.LargeValue)_playerInfo.Ranking;
                break;
            case 2: // 商业地产

                // Counts unlocked shops; for example 4 unlocked with Value 8 gives progress 0.5.
                foreach (var item in _playerInfo.CurrentShopDataDic)
                {
                    if (!item.Value.IsLock)
                    {
                        Level++;
                    }
                }
                progress = Level / _baijiaRoadPanelData.Value;

                currentValue = (valsano.Core.LargeValue)Level;
                break;
            case 3: // 到处烧钱

                // All or nothing: 1 once burned money divided by Value reaches 1 in LargeValue
                // arithmetic, otherwise 0.
                progress = (_playerInfo.CurrentBurnedMoney / (valsano.Core.LargeValue)_baijiaRoadPanelData.Value) >= (valsano.Core.LargeValue)1 ? 1 : 0;
                currentValue = _playerInfo.CurrentBurnedMoney;
                break;
            case 4: // 背后有人

                currentValue = (valsano.Core.LargeValue)_playerInfo.InverstTimes;
                progress = (double)_playerInfo.InverstTimes / _baijiaRoadPanelData.Value;
             
                break;
            case 5: // 魔都的崛起  等级
                // Shop keys 1, 9, 10 and 7 are read directly from CurrentShopDataDic, so those
                // entries must be present.
                Level = _playerInfo.CurrentShopDataDic[1].Level;
                progress = (double)Level / _baijiaRoadPanelData.Value;
                
                currentValue = (valsano.Core.LargeValue)Level;
                break;
            case 6: // 新官出炉
                // Binary goal that becomes 1 once shop 9 is unlocked.
                Level = _playerInfo.CurrentShopDataDic[9].IsLock == true ? 0 : 1;
                progress = (double)Level;
              
                currentValue = (valsano.Core.LargeValue)Level;
                break;
            case 7: // 经济全面发展

                // Any locked shop makes this 0; an empty collection counts as all unlocked.
                bool allShopsUnlocked = true;
                foreach (var item in _playerInfo.CurrentShopDataDic)
                {
                    if (item.Value.IsLock)
                    {
                        allShopsUnlocked = false;
                        break;
                    }
                }
                Level = (allShopsUnlocked == true ? 1 : 0);
                progress = (double)Level;
               
                currentValue = (valsano.Core.LargeValue)Level;
                break;
            case 8: // 资本横操
                Level = _playerInfo.CurrentShopDataDic[10].Level;
                progress = (double)Level / _baijiaRoadPanelData.Value;
                
                currentValue = (valsano.Core.LargeValue)Level;
                break;
            case 9: // 海天盛宴
                Level = (int)_playerInfo.HaiTianPartyNumber;
                // One party or more completes this goal whatever Value is.
                progress = Level > 0 ? 1 : 0;

                currentValue = (valsano.Core.LargeValue)_playerInfo.HaiTianPartyNumber;
                break;
            case 10: // 研究天下
                Level = _playerInfo.CurrentShopDataDic[7].Level;
                progress = (double)Level / _baijiaRoadPanelData.Value;
                
                currentValue = (valsano.Core.LargeValue)Level;
                break;
            case 11: // 升级风暴

                // Progress comes from BuildLevel, while the value shown is BuildTimes.
                Level = _playerInfo.BuildLevel;
                progress = (double)Level/ _baijiaRoadPanelData.Value;

                currentValue = (valsano.Core.LargeValue)_playerInfo.BuildTimes;

                break;
            case 12: // 收获大礼包
                Level = (int)_playerInfo.HaiTianPartyNumber;
                progress = (double)Level / _baijiaRoadPanelData.Value;

                currentValue = (valsano.Core.LargeValue)_playerInfo.HaiTianPartyNumber;
                break;
            default:
                break;
        }

        // Clamp so the bar never exceeds its parent and the exact == 1 checks hold; for example
        // Level 12 with Value 10 gives 1.2, stored as 1.
        if (progress > 1)
        {
            progress = 1;
        }

        _baijiaRoadPanelData.progress = progress;
        _baijiaRoadPanelData.CurrentValue = currentValue;
    }

}
