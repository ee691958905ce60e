/*
 * Singleton mediator for a coin effect opened by the CoinAn command. Open finds the scene object
 * named CoinAn once, shows it, binds its CoinAn component on first open and hands it the cached
 * player info.
 */
using valsano.Core;
using UnityEngine;
using DG.Tweening;
using RenreVo.core.AssetManagement;

public class CoinAnMediator : BaseMediator
{
    static CoinAnMediator _instance;

    CoinAn _CoinAn;

    PlayerInfo _playerInfo;

    public static CoinAnMediator Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CoinAnMediator();
            }
            return _instance;
        }
    }

    public override void Init()
    {
        base.Init();
        Init("CoinAn");

        MainCommand.Register("CoinAn", () =>
        {
            Open();
            Debug.Log("金币特效打开");
        });
    }

    public override void Open()
    {
        if (CurrentUI == null)
            CurrentUI = GameObject.Find("CoinAn");

        base.Open();

        if (_CoinAn == null)
        {
            _CoinAn = CurrentUI.GetComponent<CoinAn>();
        }

        updataData(_playerInfo);
    }

    /// <summary>
    /// The as cast yields null for anything that is not a PlayerInfo, and that null is still passed
    /// to the component.
    /// </summary>
    void updataData(object playerInfo)
    {

        _playerInfo = playerInfo as PlayerInfo;

        if (_CoinAn == null)
        {
            return;
        }
        _CoinAn.UpdateData(_playerInfo);
    }
}
