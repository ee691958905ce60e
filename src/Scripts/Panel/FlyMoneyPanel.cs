/*
 * Drives a pickup that periodically flies across the screen. A small button pays a fixed number of
 * seconds of EarningsPerSecond when clicked, and a big button pays ten times that after a rewarded
 * video completes. checkCanFly waits until PlayerInfo is set, earnings are nonzero and tutorial 6
 * is done; then nextFly waits, picks one of the two buttons at random, and fly chains DOTween
 * moves along a random path. A click sets isClicked, which the running tween's update handler uses
 * to stop the path, reset positions and schedule the next flight after four times FirstFlyTime.
 * Finishing the path without a click schedules the same wait.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using RenreVo.core.AssetManagement;
using valsano;
using valsano.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 公益界面
/// </summary>
public class FlyMoneyPanel : MonoBehaviour
{
    public Button LittleButton;
    public Button BigButton;
    public RectTransform littleRT;
    public RectTransform bigRT;

    /// <summary>
    /// Seconds before the first flight; every later flight waits four times this.
    /// </summary>
    public float FirstFlyTime = 30f;
    /// <summary>
    /// Seconds of earnings paid by the small button; the big button's reward multiplies it by 10.
    /// </summary>
    public float LittleAddMoneyTime = 30f;
    /// <summary>
    /// Total duration of one flight, split evenly across the legs.
    /// </summary>
    public float FlyTimeDefaultDur = 120f;
    
    
    
    /// <summary>
    /// Chosen again for every flight by nextFly.
    /// </summary>
    bool isBig = false;
    //是否被点击怼飞出同类
    bool isClicked = false;
    //是否能飞
    bool canFly = false;

    Vector3 littlePostion;
    Vector3 bigPosition;    

    private PlayerInfo _playerInfo;

    /// <summary>
    /// The current leg's tween; fly replaces it on each leg and the click check kills it.
    /// </summary>
    private TweenerCore<Vector3, Vector3, VectorOptions> tweenerCore;

    private void init()
    {
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/FlyMoney", (ar) =>
        {   if (!ar.isDone)
            {
                Debug.Log($"正在加载 空投大 url={ar.URL}");
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    BigButton.image.sprite = ar.Get<Sprite>("空投大");
                    LittleButton.image.sprite = ar.Get<Sprite>("空投小");
                }
                else
                {
                    Debug.LogError("加载 空投大 失败：" + ar.Error + $" url: {ar.URL}");
                }
            }
            return;
        });
    }
    void Start()
    {
        init();
        littlePostion = LittleButton.GetComponent<RectTransform>().anchoredPosition;
        bigPosition = BigButton.GetComponent<RectTransform>().anchoredPosition;

        // isClicked is what the active tween's update handler reads to end the flight.
        LittleButton.onClick.AddListener(() => { 
            isClicked = true;
            LittleButton.gameObject.SetActive(false);
           RectTransform rt = LittleButton.GetComponent<RectTransform>();
            MainCommand.Send("金币音效");
            addMoney(_playerInfo.EarningsPerSecond * LittleAddMoneyTime, rt.anchoredPosition);
        });
        BigButton.onClick.AddListener(() => {
            // The big reward runs only in ads_completedAction, once the video message handler
            // invokes it; the click itself only reports the ad button and requests the video.
            ADSData adsData = new ADSData();
            adsData.ads_type = "视频";
            adsData.ads_position_type = "大空投包";
            adsData.ads_position = "大空投包领取";
            adsData.ads_completedAction = () =>
            {
                isClicked = true;
                BigButton.gameObject.SetActive(false);
                RectTransform rt = BigButton.GetComponent<RectTransform>();
                MainCommand.Send("金币音效");
                // Ten times the small reward's seconds, e.g. 30 s becomes 300 s of earnings.
                addMoney(_playerInfo.EarningsPerSecond * (LittleAddMoneyTime * 10), rt.anchoredPosition);
                
            };
            JuLiangSDK.gt_ad_button_click(adsData.ads_type,adsData.ads_position_type, adsData.ads_position);
            MainCommand.Send("ADS_PlayVideo",adsData);
        });

        StartCoroutine(checkCanFly());
        
    }
    public void UpdateData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;

        Text lt = LittleButton.transform.GetChild(0).GetComponent<Text>();
        lt.text = (_playerInfo.EarningsPerSecond * LittleAddMoneyTime).ToViewString();

        lt = BigButton.transform.GetChild(0).GetComponent<Text>();
        // The big button's label shows five times LittleAddMoneyTime worth of earnings.
        lt.text = (_playerInfo.EarningsPerSecond * (LittleAddMoneyTime * 5)).ToViewString();

    }

    IEnumerator checkCanFly()
    {
        yield return new WaitForEndOfFrame();
        // Restarts itself after each end of frame until all three conditions hold, then starts the
        // first flight after FirstFlyTime.
        if (_playerInfo == null || _playerInfo.EarningsPerSecond == (LargeValue)0 || !_playerInfo.Tutorial_6_IsCompleted)
        {
            StartCoroutine(checkCanFly());
            yield break;
        }
        StartCoroutine(nextFly(FirstFlyTime));
    }

    void addMoney(LargeValue money, Vector2 p)
    {
        MainCommand.Send("AddMoneyEffectPanel_Open", p);
        MainCommand.Send("TipsPanel_ShowTextTips","获得收益：" + money.ToViewString());
        MainCommand.Send("MiddlePanel_MakeMoney_Money",money);
    }

    IEnumerator nextFly(float time)
    {
        List<Vector3> endPositionList = new List<Vector3>();
        // Builds 5 random waypoints in a screen-sized area centred on the origin. A point is
        // retried if it was already chosen, or if it lies within 300 units of the previous point,
        // unless its |y| exceeds a third of the screen width.
        for (int i = 0; i < 5; i++) 
        {   
            int x = Random.Range(-Screen.width /2, Screen.width / 2+1); 
            int y = Random.Range(-Screen.height / 2, Screen.height / 2 + 1);
            Vector3 p = new Vector3(x, y, 0);

            if (endPositionList.Contains(p)) {
                i--;
                continue;
            }

            if (endPositionList.Count == 0) {
                endPositionList.Add(p);
                continue;
            }

            // i - 1 is always the previous point, because each rejected point decrements i and
            // keeps i equal to the list count.
            float distance = Vector3.Distance(endPositionList[i - 1], p);
            
            if (distance > 300 || Mathf.Abs(p.y) > Screen.width / 3)
            {
                endPositionList.Add(p);
            }
            else
            {
                i--;
                
            }
        }

        Vector3 lendp = endPositionList[endPositionList.Count - 1]; 
        // The final point sits past the right screen edge by half the small button's width, at a
        // random height within the middle two thirds.
        float endx = Screen.width / 2+(LittleButton.GetComponent<RectTransform>().rect.width/2);
        int endy = Random.Range(-Screen.height / 3, Screen.height/3+1);
        Vector3 endp = new Vector3(endx, endy, 0);

        endPositionList.Add(endp);

        LittleButton.gameObject.SetActive(true);
        BigButton.gameObject.SetActive(true);

        // A realtime wait, so Time.timeScale does not stretch it.
        yield return new WaitForSecondsRealtime(time);
        isClicked = false;

        // r is 0 to 9 and r / 5 is 1 for 5 to 9, so each button flies with even odds.
        int r = Random.Range(0, 10);
        isBig = r / 5 > 0;
        if (isBig)
        {
            fly(BigButton, endPositionList, 0);
        }
        else
        {
            fly(LittleButton, endPositionList, 0);
        }

        
        Debug.Log("票钱~~");
    }

    void fly(Button button,List<Vector3> endPositionList,int index)
    {
       
        if (index < endPositionList.Count)
        {
            // Each leg takes FlyTimeDefaultDur divided by the waypoint count, e.g. 120 / 6 = 20 s,
            // with snapping on.
            tweenerCore = button.transform.DOLocalMove(endPositionList[index], FlyTimeDefaultDur/endPositionList.Count, true);
            tweenerCore.onComplete = () =>
            {
                // Moves to the next waypoint only if not clicked; past the last waypoint, the else
                // branch resets and reschedules.
                if (isClicked == false)
                {   
                    fly(button, endPositionList, ++index);
                }
               
            };
            tweenerCore.onUpdate = () =>
            {
                // A click during a leg kills the tween, returns both buttons to their anchors and
                // schedules the next flight.
                if (isClicked)
                {
                    tweenerCore.Kill();
                    setButtonsPosition();
                    tweenerCore = null;
                    button = null;
                    StartCoroutine(nextFly(FirstFlyTime * 4));
                }
            };
        }
        else
        { 
            setButtonsPosition();
            StartCoroutine(nextFly(FirstFlyTime * 4));
        }
    }

    /// <summary>
    /// Restores both buttons to the anchored positions of littleRT and bigRT.
    /// </summary>
    void setButtonsPosition()
    {
        LittleButton.GetComponent<RectTransform>().anchoredPosition = littleRT.anchoredPosition;
        BigButton.GetComponent<RectTransform>().anchoredPosition = bigRT.anchoredPosition;
    }

    void Update()
    {
        // Moves the panel to the end of its parent's children every frame, so it draws above its
        // siblings.
        transform.SetAsLastSibling();
    }
}
