/*
 * Holds one shop's data and keeps its lock state in step with the public ShopEnabled flag. Start
 * applies the initial value, and Update watches for later changes to it. Lock and Unlock send the
 * shop's ID, name, formatted unlock cost and a money-versus-cost flag to ShopUI.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店
/// </summary>
public class Shop : MonoBehaviour
{

    public ShopUI ShopUI;
    public bool ShopEnabled;

    /// <summary>
    /// Last value applied; Update compares it with ShopEnabled so Lock or Unlock runs once per
    /// change, not every frame.
    /// </summary>
    private bool _shopEnabled;

    public valsano.ShopData ShopData=new valsano.ShopData();
    public string CanotUnLockReason= "败家币不够，无法解锁，要努力败家哦~";
    // Use this for initialization
    void Start()
    {
        _shopEnabled = ShopEnabled;        
        if (_shopEnabled)
        {
            Unlock();
            Run();
        }
        else
        {
            Lock();
            StopRun();
        }
    }
    private void Update()
    {
        if (_shopEnabled != ShopEnabled)
        {
            _shopEnabled = ShopEnabled;
            if (_shopEnabled)
            {
                Unlock();
            }
            else
            {
                Lock();
            }
        }
    }
        
    public void Unlock()
    {
        ShopEnabled = true;
        // True when the player's BaiJiaMoney is at least the unlock cost; Lock passes the inverse
        // comparison in the same argument.
        bool isDark = Main.Instance.PlayerInfo.BaiJiaMoney >= ShopData.UnLockMoney;
        ShopUI.SetLock(false, ShopData.ID,ShopData.Name,ShopData.UnLockMoney.ToViewString(), isDark);
        
        Run();        
    }
    public void Lock()
    {
        ShopEnabled = false;
        bool isDark = Main.Instance.PlayerInfo.BaiJiaMoney < ShopData.UnLockMoney;
        ShopUI.SetLock(true, ShopData.ID, ShopData.Name,ShopData.UnLockMoney.ToViewString(), isDark);
        StopRun();
    }
    public void Upgrade()
    {
                
    }   
    public void Run()
    {
                
    }
    public void StopRun()
    {
        
    }
}
