/*
 * Drives an entertainment panel with a live-show button, a travel button and a movie button, where
 * the movie button is gated by a daily free-shooting counter. Start loads the panel's sprites,
 * restores the counter and the last reset day from PlayerPrefs, and wires each button to commands
 * sent through MainCommand. Shared player data reaches the panel through UpdateData from outside,
 * and ReadSave, reDay and the movie button all read or write that object's FreeMovieTime. OnEnable
 * schedules a label refresh and then a day check, so the counter is reset to 3 whenever the stored
 * day of month differs from today's.
 */
using System;
using DG.Tweening;
using valsano.Core;
using RenreVo.core.AssetManagement;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

public class GamePanel : MonoBehaviour {
    public static GamePanel gamePanelInstance;
    public Button CloseButton;
    public Button LiveShowButton;
    public Button PlayMovieButton;
    public Button Travel;

    public GameObject Text1;
    public GameObject Text2;
    /// <summary>
    /// Copy of the free-shooting count as last read or reset; the PlayerInfo object, not this
    /// field, is what the button and Save use.
    /// </summary>
    public int FreeMovieTime = 0;
    /// <summary>
    /// Day of month (1–31) of the last reset, or 0 when nothing has been saved yet, which makes the
    /// first reDay always reset.
    /// </summary>
    public int MovielastDay = 0;
    public Button ChanYe;
    public Button TouZi;
    public Button FengHui;
    public Button YuLe;
    public Button JiaZu;
    private PlayerInfo _playerInfo;

    private void OnEnable()
    {
        // Invoke calls by method name after a delay, so renaming either method silently breaks
        // these calls; 0.2 s before 0.3 s means the labels show the current count first and are
        // redrawn only if reDay resets it.
        Invoke("UpdateFreeTime", 0.2f);
        Invoke("reDay",0.3f);
    }

    /// <summary>
    /// Two bundles load asynchronously and independently, and the callbacks may fire while loading
    /// is still in progress, so each one checks isDone before using the result.
    /// </summary>
    void init() {
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/娱乐业",
            (ar) => {
                if (!ar.isDone)
                {
                    Debug.Log("正在加载 Assets/Resources/Textures/拍电影/娱乐业图标.png url=" + ar.URL);
                }

                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        // One sprite is used as the background of all three feature buttons below.
                        Sprite xiangmu = ar.Get<Sprite>("项目");

                        transform.Find("TopPanel/GameTitle").GetComponent<Image>().sprite = ar.Get<Sprite>("娱乐1");
                        transform.Find("TopPanel/GameImg").GetComponent<Image>().sprite = ar.Get<Sprite>("娱乐");

                        transform.Find("LiveShow").GetComponent<Image>().sprite = xiangmu;
                        transform.Find("PlayMovie").GetComponent<Image>().sprite = xiangmu;
                        transform.Find("Travel").GetComponent<Image>().sprite = xiangmu;

                        transform.Find("PlayMovie/StartMovieBG/MovieImg").GetComponent<Image>().sprite = ar.Get<Sprite>("拍电影");
                        transform.Find("PlayMovie/StartMovieBG/MovieBack").GetComponent<Image>().sprite = ar.Get<Sprite>("拍电影-tu");
                        transform.Find("LiveShow/LiveShowImg").GetComponent<Image>().sprite = ar.Get<Sprite>("直播");
                        transform.Find("LiveShow/LiveShowImgi").GetComponent<Image>().sprite = ar.Get<Sprite>("直播-tu");
                        transform.Find("Travel/TravelIcon").GetComponent<Image>().sprite = ar.Get<Sprite>("度假");
                        transform.Find("Travel/TravelImg").GetComponent<Image>().sprite = ar.Get<Sprite>("度假村-tu");
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Resources/Textures/拍电影/娱乐业图标.png 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });


        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/娱乐业直播大赛拍电影通用",
            (ar) => {
                if (!ar.isDone)
                {
                    Debug.Log("正在加载 Assets/Resources/Textures/拍电影/拍电影背景.png url=" + ar.URL);
                }

                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Resources/Textures/拍电影/拍电影背景.png 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });
                               
    }

    /// <summary>
    /// true shows a red notice that something is waiting to be handled; false shows the regular
    /// every-6-hours income hint on the travel button.
    /// </summary>
    public  void travRedTag(bool ok) {
        var isok = ok;
        if (isok) {

            transform.Find("Travel/TravelText").GetComponent<Text>().text = "<color=red>有事务正待处理！</color>";
        }
        else {
            transform.Find("Travel/TravelText").GetComponent<Text>().text = "<color=black>每6小时领取收益</color>";
        }
        
            }
    // Use this for initialization
    private void Start()
    {
        // ReadSave writes into the PlayerInfo object, so UpdateData must already have supplied it
        // before Start runs.
        init();
        ReadSave();

        CloseButton.onClick.AddListener(() =>
        {
             MainCommand.Send("GamePanel_Close");
            MainCommand.Send("取消");
        });
        LiveShowButton.onClick.AddListener(() =>
        {
            MainCommand.Send("GamePanel_LiveOpen",true);
            MainCommand.Send("确定");
        });
        PlayMovieButton.onClick.AddListener(() =>
        {
            // The labels are rewritten from the count before branching, so they stay in step with
            // the value just checked.
            Text1.transform.GetComponent<Text>().text = "今日剩余 " + _playerInfo.FreeMovieTime + "次";
            Text2.transform.GetComponent<Text>().text = "看段广告 立即开拍";
            // With a free count left the movie panel opens at once; at zero an ad request is sent
            // instead, and the panel opens only from the ad's completion callback.
            if (_playerInfo.FreeMovieTime>0)
            {
                MainCommand.Send("PlayMoviePanel_LiveOpen");
                Text1.SetActive(true);
                Text2.SetActive(false);
            }
            else
            {
                Text1.SetActive(false);
                Text2.SetActive(true);
                ADSData ad = new ADSData();
                ad.ads_type = "视频";
                ad.ads_position_type = "娱乐业";
                ad.ads_position = "电影体力";

                ad.ads_completedAction = () =>
                {
                   print("打开拍电影");
                    MainCommand.Send("PlayMoviePanel_LiveOpen");
                };
                // Reports the ad button click with the same three ad fields before the video
                // request is sent.
                valsano.JuLiangSDK.gt_ad_button_click(ad.ads_type, ad.ads_position_type, ad.ads_position);//点击广告
                MainCommand.Send("ADS_PlayVideo", ad);
            }

            // Runs on both branches and persists the count unchanged, because this handler never
            // decrements it.
            Save();

        });

        Travel.onClick.AddListener(() =>
        {

            MainCommand.Send("DownBtnPanel_TravelButton_Clicked");
            MainCommand.Send("确定");
        });
        // Deferring to the next frame lets listeners of the opened notice see the panel after this
        // Start has finished.
        Main.Instance.NextFrameRunAction(() =>
        {
            MainCommand.Send("GamePanel_Opened");
        });
    }

    public void UpdateFreeTime()
    {
        Text1.transform.GetComponent<Text>().text = "今日剩余 " + _playerInfo.FreeMovieTime + "次";
        Text2.transform.GetComponent<Text>().text = "看段广告 立即开拍";
        if (_playerInfo.FreeMovieTime > 0)
        {
            Text1.SetActive(true);
            Text2.SetActive(false);
        }
        else
        {
            Text1.SetActive(false);
            Text2.SetActive(true);
        }
    }
/// <summary>
/// Only stores the reference; the labels are not redrawn until UpdateFreeTime or a button click.
/// </summary>
public void UpdateData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;
    }
    public void Save()
    {
        // "f0" on an int yields a plain integer string, for example 2 becomes "2", which is the
        // format ReadSave parses back.
        PlayerPrefs.SetString("FreeMovieTime", _playerInfo.FreeMovieTime.ToString("f0"));
        PlayerPrefs.SetString("MovielastDay", MovielastDay.ToString());
    }

    public void ReadSave()
    {
        // Missing keys fall back to 3 free shootings and day 0; a stored string that is not an
        // integer makes int.Parse throw.
        FreeMovieTime = int.Parse(PlayerPrefs.GetString("FreeMovieTime", "3"));
        _playerInfo.FreeMovieTime = FreeMovieTime;
        MovielastDay = int.Parse(PlayerPrefs.GetString("MovielastDay","0"));
    }

    public void reDay()
    {
        // Only the day of month is compared: last day 14 and today 15 reset the count to 3; the
        // new day is not written to PlayerPrefs here and persists only on the next Save.
        if (DateTime.Now.Day != MovielastDay)
        {
            //更新到第几天
            MovielastDay = DateTime.Now.Day;
            FreeMovieTime = 3;
            _playerInfo.FreeMovieTime = FreeMovieTime;
            UpdateFreeTime();
        }
    }


}
