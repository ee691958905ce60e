/*
 * Runs a Unity panel where the player spends burned money to host an event that raises a
 * popularity value, with a rewarded-video variant and a cooldown that can be shortened by a video
 * or by card currency. UpdateData stores the PlayerInfo and starts the init coroutine. That
 * coroutine loads three sprite bundles once, and only after that does UpdateData fill the texts
 * and set the sure-button state. UpdataTime redraws the cooldown digits and the speed-up price,
 * but only once loading has finished. The button listeners wired in Start move a boat image with
 * DOTween, toggle a black overlay and report every outcome through MainCommand.Send messages.
 */
using System;
using System.Collections;
using DG.Tweening;
using RenreVo.core.AssetManagement;
using valsano;
using valsano.Core;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Besides the serialized fields, init reaches child objects by fixed sibling indices, so
/// reordering the children under this transform changes which images receive which sprites, or
/// makes GetChild throw when an index no longer exists.
/// </summary>
public class HaitianPanel : MonoBehaviour
{
    public Image BackImage;
    public GameObject MaskAll;
    public Button CloseButton;
    public Text RenqiText;
    public Text RenqiAddText;
    public Button SureButton;
    public GameObject NowCoinText;
    public GameObject NeedCoinText;
    public GameObject NeedCoinImg;
    public GameObject GainRenQiImg;
    public GameObject GainRenQiText;
    public GameObject RenQiText;
    public GameObject BlackPanel;
    public Image BoatImage;
    public GameObject BlackPanelResultPanel;
    public Button BlackPanelResultPanelCloseButton;
    public Text BlackPanelResultPanelNowRenqiText;
    public Text BlackPanelResultPanelNowCoinText;
    public Text BlackPanelResultPanelHelpText;
    public Transform PeopleTrans1;
    public Transform PeopleTrans2;
    public Transform PeopleTrans3;
    public GameObject Fire0;
    public GameObject Fire1;
    public GameObject Fire2;
    public Button BlackPanelCloseButton;
    public Button BlackPanelSureButton;
    public Button BlackPanelADButton;
    public GameObject TimePanel;
    public Button TimePanelFastButton;
    public Text TimePanelUseHekaNumText;
    public Image TimePanelHeikaImage;
    public Image TimePanelVideoImage;
    /// <summary>
    /// Null until the first UpdateData call; UpdataTime and the speed-up button read it, so they
    /// need UpdateData to have run first.
    /// </summary>
    private PlayerInfo _playerInfo;
    public Image HImage0;
    public Image HImage1;
    public Image MImage0;
    public Image MImage1;
    public Image SImage0;
    public Image SImage1;
    /// <summary>
    /// Indexed by the digit each sprite shows, so the array needs at least ten slots: init writes
    /// indices 0 to 9 into it, and UpdataTime indexes it with single decimal digits.
    /// </summary>
    public Sprite[] NumberSprites;
    /// <summary>
    /// Normal and greyed sure-button sprites cached by init; UpdateData swaps between them and
    /// compares sprite names to tell which one is showing.
    /// </summary>
    Sprite haitianjubanSprite;
    Sprite haitianjubanhuiSprite;
    int type;
    /// <summary>
    /// Written by TimeTransform as hh:mm:ss and read by UpdateData for the remaining-time text.
    /// </summary>
    public string TimeCount;
    /// <summary>
    /// The boat rests at BoatMoveXStart and sails to BoatMoveXEnd on a sure press; BoatMoveSpeed is
    /// passed to DOTween as a duration in seconds, not as a speed.
    /// </summary>
    float BoatMoveXStart = 472;
    float BoatMoveXEnd = 33;
    float BoatMoveSpeed = 2;
    /// <summary>
    /// Cleared when an event starts or while the cooldown runs, and set again when the overlay is
    /// cancelled or the cooldown ends or is skipped; UpdateData only re-enables the sure button
    /// while this is true.
    /// </summary>
    bool sureButtonCanClicked = true;

    void Start()
    {
        CloseButton.onClick.AddListener(() =>
        {
            // Puts the boat back at its resting x before the close message is sent.
            BoatImage.rectTransform.anchoredPosition = new Vector2(BoatMoveXStart, BoatImage.rectTransform.anchoredPosition.y);
            MainCommand.Send("HaitianPanel_Close");
            MainCommand.Send("取消");
        });
        SureButton.onClick.AddListener(() =>
        {
            // Close and sure are locked while the boat sails. Close unlocks when the overlay
            // appears, but the sure button stays disabled until UpdateData re-enables it.
            CloseButton.enabled = false;
            sureButtonCanClicked = false;
            SureButton.enabled = false;
            // Greys the sure button asynchronously, so the sprite swap happens whenever the load
            // completes, independently of the boat tween.
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/海天", ar =>
            {
                if (!ar.isDone)
                    Debug.Log("正在加载 海天举办按钮灰 url=" + ar.URL);
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        Sprite sprite = ar.Get<Sprite>("海天举办按钮灰");
                        SureButton.image.sprite = sprite;
                    }
                    else
                        Debug.LogError("加载 海天举办按钮灰 失败：" + ar.Error + " url: " + ar.URL);
                }
            });
            MainCommand.Send("MiddleTopLineMediator_HaiTianButtonRedPoint",false);
            BlackPanelADButton.gameObject.SetActive(true);
            BlackPanelResultPanel.SetActive(false);
            // When the boat already sits at the end position, for example after the overlay was
            // cancelled, the overlay opens at once instead of tweening again.
            if (BoatImage.rectTransform.anchoredPosition.x == BoatMoveXEnd)
            {
                BlackPanel.SetActive(true);
                CloseButton.enabled = true;
            }
            else
            {
                BoatImage.transform.DOLocalMoveX(BoatMoveXEnd, BoatMoveSpeed).OnComplete((() =>
                {
                    BlackPanel.SetActive(true);
                    CloseButton.enabled = true;
                }));
            }
            MainCommand.Send("确定");
        });
        BlackPanelCloseButton.onClick.AddListener(() =>
        {
            // Cancelling leaves the boat at the end position, re-allows the sure button and
            // restores the red point, so the next sure press takes the immediate branch above.
            BlackPanel.SetActive(false);
            MainCommand.Send("取消");
            sureButtonCanClicked = true;
            MainCommand.Send("MiddleTopLineMediator_HaiTianButtonRedPoint",true);
        });
        BlackPanelSureButton.onClick.AddListener(() =>
        {
            BlackPanel.SetActive(false);
            MainCommand.Send("确定");
            // Normal event: result code 0 is sent during the animation, and the cooldown starts
            // only after the boat has left and the result panel shows.
            haiTianAnimation(0, () => { MainCommand.Send("HaitianPanel_SetIsOnCD", true); });
        });
        BlackPanelADButton.onClick.AddListener(() =>
        {
            // Rewarded-video variant: nothing happens until ads_completedAction runs, which turns
            // on the three fire effects, sets their Spine shader and plays the animation with
            // result code 1.
            ADSData ADSData = new ADSData();
            ADSData.ads_type = "视频";
            ADSData.ads_position_type = "海天盛筵";
            ADSData.ads_position = "豪华盛宴";
            ADSData.ads_completedAction = () =>
            {
                print("开启豪华盛宴");
                BlackPanel.SetActive(false);
                Fire0.SetActive(true);
                Fire1.SetActive(true);
                Fire2.SetActive(true);
                Fire0.GetComponent<SkeletonGraphic>().material.shader = Shader.Find("Spine/Skeleton");
                Fire1.GetComponent<SkeletonGraphic>().material.shader = Shader.Find("Spine/Skeleton");
                Fire2.GetComponent<SkeletonGraphic>().material.shader = Shader.Find("Spine/Skeleton");
                haiTianAnimation(1, () => { MainCommand.Send("HaitianPanel_SetIsOnCD", true); });
            };
            // The click is reported to JuLiangSDK before the video request is sent, so it is
            // logged whether or not the video completes.
            JuLiangSDK.gt_ad_button_click(ADSData.ads_type, ADSData.ads_position_type, ADSData.ads_position);
            MainCommand.Send("ADS_PlayVideo", ADSData);
        });
        BlackPanelResultPanelCloseButton.onClick.AddListener(() =>
        {
            // Hides the overlay and the fire effects; haiTianAnimation has already reset the boat
            // to its start.
            BlackPanel.SetActive(false);
            MainCommand.Send("取消");
            Fire0.SetActive(false);
            Fire1.SetActive(false);
            Fire2.SetActive(false);
        });
        TimePanelFastButton.onClick.AddListener((() =>
        {
            // The sprite name acts as the enabled flag, because UpdataTime swaps in a grey sprite
            // with another name when the card price cannot be paid, and a click then only shows
            // the tip.
            if (TimePanelFastButton.image.sprite.name == "海天重置按钮")
            {
                // The video icon is visible only while the speed-up counter is zero, so the first
                // speed-up is paid by a video and later ones cost needHeika cards.
                if (TimePanelVideoImage.gameObject.activeSelf)
                {
                    ADSData ADSData = new ADSData();
                    ADSData.ads_type = "视频";
                    ADSData.ads_position_type = "海天盛筵";
                    ADSData.ads_position = "加速";
                    ADSData.ads_completedAction = () =>
                    {
                        _playerInfo.HaiTian_TimePanel_ReCDButtonClickedNum++;
                        MainCommand.Send("HaitianPanel_SetIsOnCD", false);
                        sureButtonCanClicked = true;
                        MainCommand.Send("确定");
                    };
                    JuLiangSDK.gt_ad_button_click(ADSData.ads_type, ADSData.ads_position_type, ADSData.ads_position);
                    MainCommand.Send("ADS_PlayVideo", ADSData);
                }
                else
                {
                    // The new card total is clamped at zero rather than wrapping the unsigned
                    // subtraction: 150 cards with needHeika 104 sends 46. The counter increment
                    // makes later cooldowns use card pricing.
                    ulong heikaNum = 0;
                    if (_playerInfo.HeiKaNumber > (ulong)needHeika)
                    {
                        heikaNum = _playerInfo.HeiKaNumber - (ulong)needHeika;
                    }
                    MainCommand.Send("SUPPanel_SetHeiKaNum",heikaNum);
                    JuLiangSDK.gt_cost_coins("黑卡", "海天盛筵加速", (int) needHeika);
                    _playerInfo.HaiTian_TimePanel_ReCDButtonClickedNum++;
                    MainCommand.Send("HaitianPanel_SetIsOnCD", false);
                    sureButtonCanClicked = true;
                    MainCommand.Send("确定");
                }
            }
            else
            {
                MainCommand.Send("TipsPanel_ShowTextTips", "黑卡不足");
            }
        }));

        // Announces the opening one frame later through Main.Instance.NextFrameRunAction, after
        // Start has finished wiring the listeners.
        Main.Instance.NextFrameRunAction(() => { MainCommand.Send("FengHuiPanel_Opened"); });
    }
    /// <summary>
    /// Load state: -1 before the first init, the number of pending bundle loads while loading, and
    /// 0 once every callback has seen isDone. isfirst lets UpdateData raise the red point on the
    /// first idle refresh. needHeika is the speed-up card price, 200 until UpdataTime computes one.
    /// </summary>
    int initd = -1;
    bool isfirst = true;
    long needHeika = 200;
    /// <summary>
    /// A call while loading is in progress polls each frame until initd reaches 0 and then invokes
    /// completed; a call after loading invokes it at once. A callback decrements even when its load
    /// reports an error, so the wait still ends but that bundle's sprites stay unset.
    /// </summary>
    public IEnumerator init(Action completed)
    {
        if (initd > 0)
        {
            while (initd != 0)
            {
                yield return null;
            }
            completed();
        }
        else if (initd!=0)
        {
            // Set to 1 before the first request and incremented before each later one, so three
            // requests bring it to 3 and each finished callback removes one. The wait loop only
            // starts after all three requests have been issued.
            initd = 1;
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/海天", ar =>
            {
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        haitianjubanhuiSprite = ar.Get<Sprite>("海天举办按钮灰");
                        haitianjubanSprite = ar.Get<Sprite>("海天举办按钮");
                        SureButton.image.sprite = haitianjubanSprite;
                        transform.Find("Back").GetComponent<Image>().sprite = ar.Get<Sprite>("bg1");

                        Shader shader = Shader.Find("Spine/Skeleton");
                        // These sprite and shader assignments follow fixed child paths under this
                        // transform, so they must match the hierarchy the panel is built with.
                        transform.GetChild(1).GetChild(0).GetComponent<SkeletonGraphic>().material.shader = shader;
                        transform.GetChild(1).GetChild(1).GetComponent<SkeletonGraphic>().material.shader = shader;
                        transform.GetChild(1).GetChild(2).GetComponent<SkeletonGraphic>().material.shader = shader;

                        transform.GetChild(1).GetChild(4).GetComponent<Image>().sprite = ar.Get<Sprite>("海天倒计时");
                        transform.GetChild(1).GetChild(4).GetChild(0).GetChild(3).GetChild(0).GetComponent<Image>().sprite =
                            ar.Get<Sprite>("chongzhi");

                        transform.GetChild(2).GetChild(1).GetComponent<Image>().sprite = ar.Get<Sprite>("海天界面图标");
                        transform.GetChild(2).GetChild(2).GetComponent<Image>().sprite = ar.Get<Sprite>("海天界面标题");

                        transform.GetChild(3).GetComponent<Image>().sprite = ar.Get<Sprite>("海天界面顶部信息");
                        transform.GetChild(3).GetChild(1).GetComponent<Image>().sprite = ar.Get<Sprite>("海天人气值图标");

                        transform.GetChild(5).GetChild(0).GetComponent<Image>().sprite = ar.Get<Sprite>("海天界面底部");
                        transform.GetChild(5).GetChild(6).GetComponent<Image>().sprite = ar.Get<Sprite>("海天人气值图标");
                        transform.GetChild(5).GetChild(1).GetChild(0).GetComponent<Image>().sprite = ar.Get<Sprite>("海天举办文本");

                        transform.GetChild(6).GetChild(0).GetComponent<Image>().sprite = ar.Get<Sprite>("海天结算面板");
                        transform.GetChild(6).GetChild(0).GetChild(1).GetComponent<Image>().sprite = ar.Get<Sprite>("海天界面图标");
                        transform.GetChild(6).GetChild(0).GetChild(2).GetComponent<Image>().sprite = ar.Get<Sprite>("海天结算文本");
                        transform.GetChild(6).GetChild(0).GetChild(3).GetComponent<Image>().sprite = ar.Get<Sprite>("海天临时人物");
                        transform.GetChild(6).GetChild(0).GetChild(4).GetComponent<Image>().sprite = ar.Get<Sprite>("海天提示对话框");
                        transform.GetChild(6).GetChild(0).GetChild(5).GetComponent<Image>().sprite = ar.Get<Sprite>("黄");
                        transform.GetChild(6).GetChild(0).GetChild(6).GetComponent<Image>().sprite = ar.Get<Sprite>("蓝");

                        transform.GetChild(6).GetChild(1).GetComponent<Image>().sprite = ar.Get<Sprite>("海天结果面板");
                        transform.GetChild(6).GetChild(1).GetChild(1).GetComponent<Image>().sprite = ar.Get<Sprite>("海天临时人物");
                        transform.GetChild(6).GetChild(1).GetChild(2).GetComponent<Image>().sprite = ar.Get<Sprite>("海天提示对话框");
                    }
                    initd--;
                }
            });
            initd++;
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/海天/船", ar =>
            {
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        transform.GetChild(1).GetChild(3).GetComponent<Image>().sprite = ar.Get<Sprite>("船");
                        transform.GetChild(1).GetChild(3).GetChild(0).GetComponent<Image>().sprite = ar.Get<Sprite>("人");
                        transform.GetChild(1).GetChild(3).GetChild(1).GetComponent<Image>().sprite = ar.Get<Sprite>("zhong");
                        transform.GetChild(1).GetChild(3).GetChild(2).GetComponent<Image>().sprite = ar.Get<Sprite>("you");
                        transform.GetChild(1).GetChild(3).GetChild(3).GetComponent<Image>().sprite = ar.Get<Sprite>("挡板");
                    }
                    initd--;
                }
            });
            // The digit row stays hidden until UpdataTime first draws a countdown.
            HImage0.transform.parent.gameObject.SetActive(false);
            initd++;
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/海天/数字", ar =>
            {
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        // Digit sprites are looked up by the names 0 to 9, so NumberSprites[d]
                        // shows digit d.
                        for (var i = 0; i < 10; i++)
                        {
                            NumberSprites[i] = ar.Get<Sprite>(i.ToString());
                        }
                        var sprite = ar.Get<Sprite>("，");
                        transform.GetChild(1).GetChild(4).GetChild(1).GetChild(2).GetComponent<Image>().sprite = sprite;
                        transform.GetChild(1).GetChild(4).GetChild(1).GetChild(5).GetComponent<Image>().sprite = sprite;
                    }
                    initd--;
                }
            });
            // Waits until all three load callbacks have reported done before running completed.
            while (initd!=0)
            {
                yield return null;
            }
            completed();
        }
        else
        {
            completed();
        }
    }

    /// <summary>
    /// Pops PeopleTrans1 in, then reports result code i through HaitianPanel_Result and sails the
    /// boat left to its width plus 20 past x zero. On arrival it shows the result panel, resets the
    /// boat to BoatMoveXStart and calls complete. Close stays disabled for the whole sequence.
    /// </summary>
    private void haiTianAnimation(int i, Action complete)
    {
        CloseButton.enabled = false;
        showPople(PeopleTrans1, () =>
        {
            MainCommand.Send("HaitianPanel_Result", i);
            type = i;
            BoatImage.transform.DOLocalMoveX(-(BoatImage.rectTransform.rect.width + 20), BoatMoveSpeed).OnComplete(() =>
            {
                PeopleTrans1.gameObject.SetActive(false);
                BlackPanel.SetActive(true);
                BlackPanelResultPanel.SetActive(true);
                BoatImage.rectTransform.anchoredPosition = new Vector2(BoatMoveXStart, BoatImage.rectTransform.anchoredPosition.y);
                CloseButton.enabled = true;
                complete();
            });
        });
    }

    /// <summary>
    /// Shows the transform and grows its y scale from 0 to 1 over one second with a bouncing ease;
    /// when a callback is given, it becomes the tween's completion handler.
    /// </summary>
    private void showPople(Transform peopleTrans, TweenCallback tweenCallback = null)
    {
        peopleTrans.gameObject.SetActive(true);
        if (tweenCallback != null)
        {
            peopleTrans.DOScale(new Vector3(1, 1, 1), 1)
                .SetEase(Ease.OutBounce, 5, 10).ChangeStartValue(new Vector3(1, 0, 1))
                .onComplete = tweenCallback;
        }
        else
        {
            peopleTrans.DOScale(new Vector3(1, 1, 1), 1)
                .SetEase(Ease.OutBounce, 5, 10).ChangeStartValue(new Vector3(1, 0, 1));
        }
    }

    /// <summary>
    /// Turns the transform half a turn around y in 0.5 s and back in another 0.5 s, then runs
    /// action, so the whole move takes one second.
    /// </summary>
    private void popleAnimaiton(Transform peopleTrans, TweenCallback action)
    {
        peopleTrans.DOLocalRotate(new Vector3(0, 180, 0), 0.5f).onComplete = () =>
        {
            peopleTrans.DOLocalRotate(new Vector3(0, 0, 0), 0.5f).onComplete = action;
        };
    }

    /// <summary>
    /// All UI work waits for init to complete. The threshold is 250 times
    /// AfterPartyEarningsPerSecondWithoutInverst: with a rate of 10 it is 2500, burning 1000 leaves
    /// 1500 to earn, and at EarningsPerSecond 5 that is 300 seconds, shown as 00:05:00.
    /// </summary>
    public void UpdateData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;

        Main.Instance.StartCoroutine(init(() =>
        {
            RenqiText.text = _playerInfo.CurrentHotValue.ToViewString();
            RenqiAddText.text = "收益加成：<color=#10B8CA>X " + _playerInfo.CurrentHotValue.ToViewString() + "</color>";

            // The int cast truncates. Once burned money passes the threshold the count turns
            // negative, but the branch below then hides the text that shows it.
            TimeTransform((int) (double) (((LargeValue) 250 * _playerInfo.AfterPartyEarningsPerSecondWithoutInverst -
                                 _playerInfo.CurrentBurnedMoney) / _playerInfo.EarningsPerSecond));

            NowCoinText.transform.GetComponent<Text>().text = "剩余时间\n约" + TimeCount + "";
            NeedCoinText.transform.GetComponent<Text>().text = "还需赚取\n" + ((LargeValue) 250 *
                                                                            _playerInfo
                                                                                .AfterPartyEarningsPerSecondWithoutInverst -
                                                                            _playerInfo.CurrentBurnedMoney)
                                                                        .ToViewString() + "";
            // The multiplier is burned divided by threshold minus 1. Burning 5000 against 2500
            // gives 1, so the gain shown is CurrentHotValue times 1 and the income text shows 1.
            GainRenQiText.transform.GetComponent<Text>().text = "获得人气值\n" +
                                                                (_playerInfo.CurrentHotValue *
                                                                 (_playerInfo.CurrentBurnedMoney /
                                                                  ((LargeValue) 250 *
                                                                   _playerInfo
                                                                       .AfterPartyEarningsPerSecondWithoutInverst) -
                                                                  (LargeValue) 1)).ToViewString() + "";
            RenQiText.transform.GetComponent<Text>().text = "收益将\n翻" +
                                                            (_playerInfo.CurrentBurnedMoney /
                                                             ((LargeValue) 250 *
                                                              _playerInfo.AfterPartyEarningsPerSecondWithoutInverst) -
                                                             (LargeValue) 1).ToViewString() + "倍";
            // A non-negative multiplier, meaning burned money at or above the threshold, swaps the
            // still-to-earn view for the expected-gain view.
            if (_playerInfo.CurrentBurnedMoney /
                ((LargeValue) 250 * _playerInfo.AfterPartyEarningsPerSecondWithoutInverst) - (LargeValue) 1 >=
                (LargeValue) 0)
            {
                NeedCoinText.SetActive(false);
                NeedCoinImg.SetActive(false);
                NowCoinText.SetActive(false);
                GainRenQiImg.SetActive(true);
                GainRenQiText.SetActive(true);
                RenQiText.SetActive(true);
            }
            else
            {
                NeedCoinText.SetActive(true);
                NeedCoinImg.SetActive(true);
                NowCoinText.SetActive(true);
                GainRenQiImg.SetActive(false);
                GainRenQiText.SetActive(false);
                RenQiText.SetActive(false);
            }

            BlackPanelResultPanelNowRenqiText.text = "当前人气值：" + _playerInfo.CurrentHotValue.ToViewString();
            BlackPanelResultPanelNowCoinText.text = "全部收益加成：" + _playerInfo.CurrentHotValue.ToViewString();
            BlackPanelResultPanelHelpText.text = "强啊！峰会盛况空前！烧钱速度飙升<color=red>" +
                                                 _playerInfo.HaiTianRenqiAdded.ToViewString() +
                                                 "</color>倍！";
            // During cooldown the sure button is greyed and locked and the countdown panel is
            // shown; the sprite-name checks make each swap happen only once.
            if (_playerInfo.HaiTian_IsOnCD)
            {
                sureButtonCanClicked = false;
                if (!TimePanel.activeSelf)
                {
                    TimePanel.SetActive(true);
                }
                if (SureButton.image.sprite.name == "海天举办按钮")
                {
                    SureButton.enabled = false;
                    SureButton.image.sprite = haitianjubanhuiSprite;
                }
                MainCommand.Send("MiddleTopLineMediator_HaiTianButtonRedPoint",false);
            }
            else
            {
                if (TimePanel.activeSelf)
                {
                    TimePanel.SetActive(false);
                }
                // Outside cooldown the button is re-enabled only while sureButtonCanClicked is set
                // and burned money strictly exceeds the threshold; otherwise a normal-looking
                // button is greyed. Each swap sends a matching red-point message.
                if (sureButtonCanClicked && (LargeValue) 250 * _playerInfo.AfterPartyEarningsPerSecondWithoutInverst <
                    _playerInfo.CurrentBurnedMoney)
                {
                    if (SureButton.image.sprite.name == "海天举办按钮灰")
                    {
                        SureButton.enabled = true;
                        SureButton.image.sprite = haitianjubanSprite;
                        MainCommand.Send("MiddleTopLineMediator_HaiTianButtonRedPoint", true);
                    }
                }
                else if (SureButton.image.sprite.name == "海天举办按钮")
                {
                    SureButton.enabled = false;
                    SureButton.image.sprite = haitianjubanhuiSprite;
                    MainCommand.Send("MiddleTopLineMediator_HaiTianButtonRedPoint", false);
                }

                // On the first idle refresh only, the red point is raised whenever the threshold
                // is already passed, whatever sprite the button shows.
                if (isfirst)
                {
                    isfirst = false;
                    if ((LargeValue) 250 * _playerInfo.AfterPartyEarningsPerSecondWithoutInverst <
                        _playerInfo.CurrentBurnedMoney)
                    {
                        MainCommand.Send("MiddleTopLineMediator_HaiTianButtonRedPoint", true);
                    }
                }
            }
        }));
        
    }

    /// <summary>
    /// Does nothing outside cooldown or before init finishes, because it needs NumberSprites. Once
    /// the time since HaiTianReadyStartTime reaches HaiTianDefaultCDTimeDur, it ends the cooldown
    /// by message and resets the price to 200.
    /// </summary>
    public void UpdataTime()
    {
        if (!_playerInfo.HaiTian_IsOnCD||initd!=0)
        {
            return;
        }

        double totalSeconds = (DateTime.Now - _playerInfo.HaiTianReadyStartTime).TotalSeconds;
      
        if (totalSeconds >= _playerInfo.HaiTianDefaultCDTimeDur)
        {
            MainCommand.Send("HaitianPanel_SetIsOnCD", false);
            needHeika = 200;
            sureButtonCanClicked = true;
        }
        else
        {
            long seconds = 0;
            long minutes = 0;
            long hours = 0;

            // Example: 3725 seconds left gives 5 seconds, 62 % 60 = 2 minutes and 1 hour, so str
            // is 010205, and each character picks one digit sprite.
            long remainingSeconds = _playerInfo.HaiTianDefaultCDTimeDur - (long) totalSeconds;

            seconds = remainingSeconds % 60;
            minutes = remainingSeconds / 60 % 60;
            hours = remainingSeconds / 3600;
            string str = hours.ToString("#00") + minutes.ToString("#00") + seconds.ToString("#00");
            Debug.Log("时间："+str);
            
            HImage0.sprite = NumberSprites[int.Parse( str[0].ToString())];
            HImage1.sprite = NumberSprites[int.Parse( str[1].ToString())];
            MImage0.sprite = NumberSprites[int.Parse( str[2].ToString())];
            MImage1.sprite = NumberSprites[int.Parse( str[3].ToString())];
            SImage0.sprite = NumberSprites[int.Parse( str[4].ToString())];
            SImage1.sprite = NumberSprites[int.Parse( str[5].ToString())];
            
            if (!HImage0.transform.parent.gameObject.activeSelf)
            {
                HImage0.transform.parent.gameObject.SetActive(true);
            }

            if (_playerInfo.HaiTian_TimePanel_ReCDButtonClickedNum > 0)
            {
                // After the first speed-up, the price is the remaining time counted in units of
                // one two-hundredth of the cooldown, rounded up. A 7200 s cooldown gives 36 s
                // units, and 3725 s left is 103 units plus 17 s, so the price is 104 cards. The
                // unit is at least 1 for cooldowns under 200 s.
                int halfTime = (_playerInfo.HaiTianDefaultCDTimeDur / 200);
                if (halfTime == 0)
                {
                    halfTime = 1;
                }

                long num = (remainingSeconds / halfTime);
                long home = (remainingSeconds %  halfTime);
                if (home!=0)
                {
                    num += 1;
                }
                needHeika = num;
                TimePanelUseHekaNumText.text = "使用 " + num;
                // An unaffordable price loads the grey sprite, which makes the click handler show
                // the tip instead of spending cards.
                if ((long)_playerInfo.HeiKaNumber < num)
                {
                    AssetManagement.LoadAssetAsync("Assets/Resources/Textures/通用", ar =>
                    {
                        if (!ar.isDone)
                            Debug.Log("正在加载 按钮灰 url=" + ar.URL);
                        if (ar.isDone)
                        {
                            if (string.IsNullOrEmpty(ar.Error))
                            {
                                Sprite sprite = ar.Get<Sprite>("按钮灰");
                                TimePanelFastButton.image.sprite = sprite;
                            }
                            else
                                Debug.LogError("加载 按钮灰 失败：" + ar.Error + " url: " + ar.URL);
                        }
                    });
                }
                else
                {
                    AssetManagement.LoadAssetAsync("Assets/Resources/Textures/海天", ar =>
                    {
                        if (!ar.isDone)
                            Debug.Log("正在加载 按钮 url=" + ar.URL);
                        if (ar.isDone)
                        {
                            if (string.IsNullOrEmpty(ar.Error))
                            {
                                Sprite sprite = ar.Get<Sprite>("海天重置按钮");
                                TimePanelFastButton.image.sprite = sprite;
                            }
                            else
                                Debug.LogError("加载 按钮灰 失败：" + ar.Error + " url: " + ar.URL);
                        }
                    });
                }

                // Card mode: shows the card icon and price and hides the video icon.
                TimePanelVideoImage.gameObject.SetActive(false);
                TimePanelHeikaImage.gameObject.SetActive(true);
                TimePanelUseHekaNumText.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                // Before any speed-up the video icon shows, and the click handler uses its
                // visibility to choose the video path.
                TimePanelUseHekaNumText.transform.parent.gameObject.SetActive(false);
                TimePanelVideoImage.gameObject.SetActive(true);
                TimePanelHeikaImage.gameObject.SetActive(false);
                AssetManagement.LoadAssetAsync("Assets/Resources/Textures/海天", ar =>
                {
                    if (!ar.isDone)
                        Debug.Log("正在加载 按钮 url=" + ar.URL);
                    if (ar.isDone)
                    {
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            Sprite sprite = ar.Get<Sprite>("海天重置按钮");
                            TimePanelFastButton.image.sprite = sprite;
                        }
                        else
                            Debug.LogError("加载 按钮灰 失败：" + ar.Error + " url: " + ar.URL);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Splits a second count into hours, minutes and seconds, padded to two digits: 3725 becomes
    /// 01:02:05. Hours are not capped, so 360000 becomes 100:00:00.
    /// </summary>
    public void TimeTransform(int TimeNum)
    {
        int HourTime = TimeNum / 3600;
        int MinTime = (TimeNum - HourTime * 3600) / 60;
        int SecTime = TimeNum - HourTime * 3600 - MinTime * 60;
        this.TimeCount = HourTime.ToString("D2") +
                         ":" + MinTime.ToString("D2") +
                         ":" + SecTime.ToString("D2");
    }
}
