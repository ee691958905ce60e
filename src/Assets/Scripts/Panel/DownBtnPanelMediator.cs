/*
 * Singleton mediator for the bottom button bar: it binds the DownBtnPanel component on open and
 * forwards MainCommand messages to it, toggling red-dot images and passing PlayerInfo updates,
 * while a one-second timer calls the panel's UpdataTime. Each handler leaves the panel alone while
 * it has not been bound yet.
 */
using valsano.Core;
using UnityEngine;
using UnityEngine.UI;
using valsano;
using RenreVo.core.AssetManagement;

public class DownBtnPanelMediator : BaseMediator
{
    private static DownBtnPanelMediator _instance;
    private DownBtnPanel _downBtnPanel;

    private PlayerInfo _playerInfo;


    public static DownBtnPanelMediator Instance {
        get {
            if (_instance == null)
            {
                _instance = new DownBtnPanelMediator();
            }
            return _instance;
        }
    }
    private bool haitianRedPoint_isok;

    public override void Init()
    {
        base.Init();
        Init("newDownPanel", null, null);
        Effect = DisplayEffect.None;
        MainCommand.Register("PlayerInfo_Update", updataData);
        MainCommand.Register("DownBtnPanel_CanInverst", canInverst);
        MainCommand.Register("MiddleTopLineMediator_HaiTianButtonRedPoint", HaiTianButtonRedPoint);
        Main.Instance.AddTimer(1, timePerSecond);
        MainCommand.Register("HaoMengPanel_RedPoint", jiazuRedPoint);
        MainCommand.Register("GamePanel_RedPoint", gamePanelRed);

    }
    private void jiazuRedPoint(object ok)
    {
        if (_downBtnPanel != null)
        {
            // An unboxing cast, so a payload that is not a bool throws InvalidCastException.
            _downBtnPanel.JiaZuRedImage.gameObject.SetActive((bool)ok);
        }
    }
    private void HaiTianButtonRedPoint(object active) {
        // The flag is stored even while the panel is absent; the red dot changes only when the
        // button's first child image has alpha exactly 1.
        haitianRedPoint_isok = (bool)active;
        if (_downBtnPanel != null)
        {
            if (_downBtnPanel.FenghuiButton.transform.GetChild(0).GetComponent<Image>().color.a == 1)
            {
                _downBtnPanel.FenghuiRedImage.gameObject.SetActive(haitianRedPoint_isok);
            }
        }
    }
    private void gamePanelRed(object active) {
        bool b = (bool)active;
        if (_downBtnPanel != null)
        {
            // Same alpha check as the Fenghui dot, but this flag is not kept.
            if (_downBtnPanel.GameBtn.transform.GetChild(0).GetComponent<Image>().color.a == 1)
            {
                _downBtnPanel.GameRedImage.gameObject.SetActive(b);
            }
        }
    }
    public override void Open()
    {
        if (CurrentUI == null)
        {
            // Looked up once by scene path and then reused; the panel component is cached after
            // base.Open.
            CurrentUI = GameObject.Find("Canvas/DownBtnPanel");
        }
        base.Open();
        if (_downBtnPanel == null)
        {
            _downBtnPanel = CurrentUI.GetComponent<DownBtnPanel>();
        }
    }
    private void updataData(object info)
    {
        _playerInfo = info as PlayerInfo;
        if (_downBtnPanel == null)
        {
            return;
        }
        _downBtnPanel.UpdataData(_playerInfo);
    }
    private void canInverst(object can)
    {
        bool canInverst = (bool)can;
        if (_downBtnPanel == null)
        {
            return;
        }
        _downBtnPanel.InvesBtnRedTagImage.gameObject.SetActive(canInverst);
    }
    private void timePerSecond()
    {
        // Unity's object truth test is false for a destroyed component as well as for null.
        if (_downBtnPanel)
        {
            _downBtnPanel.UpdataTime();
        }
    }
}
