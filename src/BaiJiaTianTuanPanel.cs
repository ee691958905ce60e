/*
 * Holds the panel's image references and passes player data to its ad and effect child components.
 * The close button only broadcasts two commands through MainCommand. The mediator's
 * BaiJiaTianTuanPanel_Close handler does the actual closing.
 */
using UnityEngine;

public class BaiJiaTianTuanPanel : MonoBehaviour
{
    public UnityEngine.UI.Button CloseButton;

    public WatchTianTuanAd WatchTianTuanAd;

    public TianTuanEffect TianTuanEffect;

    //界面组件
    public UnityEngine.UI.Image BannerBackImage;
    public UnityEngine.UI.Image TianTuanNameImage;
    public UnityEngine.UI.Image TextBackImage;
    public UnityEngine.UI.Image GainTitleImage;
    public UnityEngine.UI.Image GainTextBackImage;
    public GameObject MiddlePanelContentGameObject;

    PlayerInfo _playerInfo;

    void Start()
    {
        CloseButton.onClick.AddListener(() => {
            valsano.Core.MainCommand.Send("BaiJiaTianTuanPanel_Close");
            valsano.Core.MainCommand.Send("取消");
        });

        init();
    }

    void init() {

       


    }

    /// <summary>
    /// Both child components get the same PlayerInfo instance. WatchTianTuanAd and TianTuanEffect
    /// must be assigned, or this throws.
    /// </summary>
    public void UpdateData(PlayerInfo playerInfo) {
        _playerInfo = playerInfo;

        WatchTianTuanAd.UpdateData(_playerInfo);
        TianTuanEffect.UpdateData(_playerInfo);

    }

}
