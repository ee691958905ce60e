/*
 * Turns completed-target buffers and direct requests into tip instances under the canvas named
 * TipsCanvas. For a completed target it builds the text from the buffer and the shop names, loads
 * that shop's icon, creates a tip, and then loads the shared background before the tip starts
 * animating. showedCount counts the tips that got that far. Each TargetTips_Destory sent by a
 * finishing tip lowers it, and at zero the Tips bundle is released. Player data comes from
 * PlayerInfo_Update and must be present before a completed target arrives.
 */
using valsano.Core;
using UnityEngine;
using RenreVo.core.AssetManagement;

public class TargetTipsMediator : BaseMediator
{
    static TargetTipsMediator _instance;
    public static TargetTipsMediator Instance
    {
        get
        {
            if (_instance == null) {
                _instance = new TargetTipsMediator();
            }
            return _instance;
        }
    }
    

    public bool IsShowed;
    /// <summary>
    /// Only goes up after a tip's background load succeeds, so a tip whose load fails is never
    /// counted.
    /// </summary>
    private int showedCount;

    PlayerInfo _playerInfo;	//数据模型



    //初始化
    public override void Init()
    {
        base.Init();
        Init("TargetTips",null,null);
        Effect = DisplayEffect.None;

        MainCommand.Register("TargetPanel_Target_Completed",targetPanel_Target_Completed);
        MainCommand.Register("TargetTips_Open", TargetTips_Open);
        MainCommand.Register("TargetTips_Destory", () => {
            IsShowed = false;
            // Reaching zero releases the shared Tips bundle, and a tip created with AutoDestroy
            // false never sends this command.
            showedCount--;
            if (showedCount == 0){
                Clear(new string[] { "Assets/Resources/Textures/Tips" }, new GameObject[] { });
            }
        });
        MainCommand.Register("PlayerInfo_Update",updataData);
    }
    void updataData(object playerInfo)
    {
        _playerInfo = playerInfo as PlayerInfo;
    }

    private void targetPanel_Target_Completed(object buffer)
    {
        // The canvas is looked up by name once and then reused.
        if (UIRootSelf == null)
        {
            UIRootSelf = GameObject.Find("TipsCanvas");
        }
        TargetBuffer _buffer = buffer as TargetBuffer;
        // The text is a level line, then a name line, then a multiplier line. For example, ShopID
        // 3 with Speed 1 and Profit 2 shows the level, shop 3's name, and the profit multiplier
        // taken from Profit.
        string _tip = "达成目标:LV"+ _buffer.Level +"\n";
        // For ShopID 1, a nonzero Speed is used as the dictionary key for the name and Profit is
        // shown as the profit multiplier, while a zero Speed names shop 1 itself.
        if(_buffer.ShopID == 1) //主机
        {
            if(_buffer.Speed != 0)
            {
                _tip += _playerInfo.CurrentShopDataDic[(int)(double)_buffer.Speed].Name + "\n";
                _tip += "利润×" + _buffer.Profit.ToViewString();
            }
            else
            {
                _tip += _playerInfo.CurrentShopDataDic[_buffer.ShopID].Name + "\n";
                _tip += "速度×" + _buffer.Profit.ToViewString();
            }
        }
        else if(_buffer.Speed == 1)
        {
            // For any other shop, Speed equal to 1 picks the profit line, and ShopID 11 gets a
            // fixed label instead of a dictionary lookup.
            if(_buffer.ShopID != 11)
            {
                _tip += _playerInfo.CurrentShopDataDic[_buffer.ShopID].Name + "\n";
            }
            else
            {
                _tip += "全体公司" + "\n";
            }
            _tip += "利润×" + _buffer.Profit.ToViewString();   
        }
        else
        {
            if(_buffer.ShopID != 11)
            {
                _tip += _playerInfo.CurrentShopDataDic[_buffer.ShopID].Name + "\n";
            }
            else
            {
                _tip += "全体公司" + "\n";
            }
            _tip += "速度×" + _buffer.Speed.ToViewString();
        }
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/目标/目标提示", ar =>
        {
            if (!ar.isDone)
            {
                Debug.Log("正在加载 目标图标" + _buffer.ShopID + " url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    Debug.Log("加载  目标图标" + _buffer.ShopID + " 成功！");
                    // The sprite name is built from ShopID, so every ID that can arrive here needs
                    // a matching sprite in this bundle.
                    Sprite _sprite = ar.Get<Sprite>("目标图标"+_buffer.ShopID);
                    // The tip exists from this point, but its background and text are only set
                    // after the second load, so if that load fails the tip stays blank and
                    // uncounted.
                    var _tips = OpenNew();
                    _tips.GetComponent<TargetTips>().AutoDestory = true;
                    AssetManagement.LoadAssetAsync("Assets/Resources/Textures/Tips", _ar =>
                    {
                        if (!_ar.isDone)
                        {
                            Debug.Log("正在加载 新店开张 url=" + _ar.URL);
                        }
                        if (_ar.isDone)
                        {
                            if (string.IsNullOrEmpty(_ar.Error))
                            {
                                _tips.GetComponent<TargetTips>().BGImage.sprite = _ar.Get<Sprite>("目标达成提示框");
                                _tips.GetComponent<TargetTips>().SetTips(_sprite,_tip);
                                IsShowed = true;
                                showedCount ++;
                            }
                            else
                            {
                                Debug.LogError("加载 新店开张 失败：" + _ar.Error + " url: " + _ar.URL);
                            }
                        }
                    });
                }
                else
                {
                    Debug.LogError("加载 " + _buffer.ShopID + " 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });
    }


    private void TargetTips_Open(object data)
    {
        if (UIRootSelf == null)
        {
            UIRootSelf = GameObject.Find("TipsCanvas");
        }
        
        // Unlike completed targets, here the caller supplies the text, the logo and whether the
        // tip removes itself.
        TargetTipsData _data = data as TargetTipsData;
        var _tips = OpenNew();
        Sprite _sprite = _data.TipsLogoSprite;
        _tips.GetComponent<TargetTips>().AutoDestory = _data.AutoDestroy;
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/Tips", _ar =>
        {
            if (!_ar.isDone)
            {
                Debug.Log("正在加载 新店开张 url=" + _ar.URL);
            }
            if (_ar.isDone)
            {
                if (string.IsNullOrEmpty(_ar.Error))
                {
                    _tips.GetComponent<TargetTips>().BGImage.sprite = _ar.Get<Sprite>("目标达成提示框");
                    _tips.GetComponent<TargetTips>().SetTips(_sprite,_data.TipsText);
                    IsShowed = true;
                    showedCount ++;
                }
                else
                {
                    Debug.LogError("加载 新店开张 失败：" + _ar.Error + " url: " + _ar.URL);
                }
            }
        });
    }
}
