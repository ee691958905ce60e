/*
 * Drives the settings panel's two toggle switches and the customer-service copy button. Each
 * switch button uses child 0 as the track image and child 1 as the sliding knob image. Click
 * handlers swap the knob sprite and send open or close commands based on the player's flags.
 * UpdataData is the only place that moves the knobs and updates the local flags: when a flag in
 * the player info differs from the local copy, it sets the sprite (loading it if needed) and
 * tweens the knob. The copy button puts the QQ text on the system clipboard and shows a tip.
 */
using RenreVo.core.AssetManagement;
using UnityEngine;
using UnityEngine.UI;
using valsano.Core;
using DG.Tweening;

public class SettingPanel : MonoBehaviour
{

    public Button CloseButton;

    public Button MusicButton;   //音乐按钮

    public Button MusicEffectButton;   //音乐特效按钮

    public Button CopyButton;   //复制客服QQ按钮

    public Text QQ;

    public Image BgImage;       //背景图片

    private Sprite kai;         //打开图片
    private Sprite guan;        //关闭图片

    private PlayerInfo _playerInfo;

    /// <summary>
    /// Local copies of the player's sound flags. Both start true, so the first UpdataData with both
    /// flags true leaves the switches unchanged.
    /// </summary>
    private bool canPlayMusic = true;
    private bool canPlayMusicEffect = true;

    private void Start()
    {
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/12-设置", ar =>
        {
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    guan = ar.Get<Sprite>("guan");
                    kai = ar.Get<Sprite>("kai");
                    // Knob sprites follow the local flags, which may already have been changed by
                    // an UpdataData call made before this load finished.
                    MusicButton.transform.GetChild(1).GetComponent<Image>().sprite = canPlayMusic ? kai : guan;
                    MusicEffectButton.transform.GetChild(1).GetComponent<Image>().sprite = canPlayMusicEffect ? kai : guan;
                    Sprite bg = ar.Get<Sprite>("sy-di");
                    MusicButton.transform.GetChild(0).GetComponent<Image>().sprite = bg;
                    MusicEffectButton.transform.GetChild(0).GetComponent<Image>().sprite = bg;
                }
            }
        });


        //关闭按钮监听
        CloseButton.onClick.AddListener(() =>
        {
            MainCommand.Send("SettingPanel_Close");
            MainCommand.Send("取消");
        });

        //音乐音效反转画面状态
        MusicButton.onClick.AddListener(() =>
        {
            // Depends on UpdataData having set _playerInfo. The handler does not change the flags
            // or move the knob itself; it only swaps the sprite and sends the command.
            if (_playerInfo.canPlayMusic)
            {
                MusicButton.transform.GetChild(1).GetComponent<Image>().sprite = guan;
                MainCommand.Send("Music_Voice_Close");
            }
            else
            {
                MusicButton.transform.GetChild(1).GetComponent<Image>().sprite = kai;
                MainCommand.Send("确定");

                MainCommand.Send("Music_Voice_Open");
            }
        });
        MusicEffectButton.onClick.AddListener(() =>
        {
            if (_playerInfo.canPlayMusicEffect)
            {
                MusicEffectButton.transform.GetChild(1).GetComponent<Image>().sprite = guan;
                MainCommand.Send("MusicEffect_Voice_Close");
            }
            else
            {
                MusicEffectButton.transform.GetChild(1).GetComponent<Image>().sprite = kai;
                MainCommand.Send("确定");

                MainCommand.Send("MusicEffect_Voice_Open");
            }
        });

        CopyButton.onClick.AddListener(() =>
        {            
            // GUIUtility.systemCopyBuffer writes to the system clipboard, so the player can paste
            // the number shown in QQ.
            GUIUtility.systemCopyBuffer = QQ.text;
            MainCommand.Send("确定");
            MainCommand.Send("TipsPanel_ShowTextTips", "客服QQ号已复制到剪切板！");        
        });
    }

    /// <summary>
    /// 设置界面与数据进行绑定  
    /// </summary>
    /// <param name="playerInfo"></param>
    public void UpdataData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;

        // Acts only on a change against the local copy, so repeated updates with the same flags do
        // no work.
        if(_playerInfo.canPlayMusic != canPlayMusic)
        {
            //片段里面的加载，添加到管理器中会出问题
            if (kai == null || guan == null)
            {
                Image switchImage = MusicButton.transform.GetChild(1).GetComponent<Image>();
                var str = "guan";
                if (_playerInfo.canPlayMusic)
                {
                    str = "kai";
                }
                setImage(switchImage, str);
            }
            else
            {
                if (_playerInfo.canPlayMusic)
                {
                    MusicButton.transform.GetChild(1).GetComponent<Image>().sprite = kai;
                }
                else
                {
                    MusicButton.transform.GetChild(1).GetComponent<Image>().sprite = guan;
                }
            }

            // The local flag is updated before buttonControl, so the tween direction matches the
            // new state.
            canPlayMusic = _playerInfo.canPlayMusic;

            buttonControl(MusicButton, canPlayMusic);
        }

        if (_playerInfo.canPlayMusicEffect != canPlayMusicEffect)
        {
            if (kai == null || guan == null)
            {
                Image switchImage = MusicEffectButton.transform.GetChild(1).GetComponent<Image>();
                var str = "guan";
                if (_playerInfo.canPlayMusicEffect)
                {
                    str = "kai";
                }
                setImage(switchImage, str);
            }
            else
            {
                if (_playerInfo.canPlayMusicEffect)
                {
                    MusicEffectButton.transform.GetChild(1).GetComponent<Image>().sprite = kai;
                }
                else
                {
                    MusicEffectButton.transform.GetChild(1).GetComponent<Image>().sprite = guan;
                }
            }

            canPlayMusicEffect = _playerInfo.canPlayMusicEffect;

            buttonControl(MusicEffectButton, canPlayMusicEffect);
        }
    }

    /// <summary>
    /// Loads the settings folder, caches both switch sprites for later calls, and assigns the named
    /// one to image. If the load fails, nothing changes.
    /// </summary>
    private void setImage(Image image, string sprite)
    {
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/12-设置", ar =>
        {
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    guan = ar.Get<Sprite>("guan");
                    kai = ar.Get<Sprite>("kai");
                    image.sprite = ar.Get<Sprite>(sprite);
                }
            }
        });
    }

    /// <summary>
    /// Tweens the knob over 0.5 seconds to local x of plus half the button width when open, or
    /// minus half when closed. Example: a width of 120 gives 60 or -60. The button is disabled
    /// while the tween runs, so clicks cannot start a second tween. When it ends, the button is
    /// re-enabled and the track is tinted green for open or white for closed.
    /// </summary>
    private void buttonControl(Button button, bool open)
    {
        RectTransform parentrt = button.GetComponent<RectTransform>();
        RectTransform movert = button.transform.GetChild(1).GetComponent<RectTransform>();

        if (open)
        {
            if (movert.anchoredPosition.x != parentrt.rect.width)
            {
                button.enabled = false;
                movert.DOLocalMoveX(parentrt.rect.width / 2, 0.5f).onComplete = () => {
                    button.enabled = true;
                    parentrt.GetChild(0).GetComponent<Image>().color = Color.green;
                };
            }
                
        }
        if (!open)
        {
            if (movert.anchoredPosition.x != 0)
            {
                button.enabled = false;
                movert.DOLocalMoveX(-parentrt.rect.width / 2, 0.5f).onComplete = () =>
                {
                    button.enabled = true;
                    parentrt.GetChild(0).GetComponent<Image>().color = Color.white;
                };
            }
        }

    }
}
