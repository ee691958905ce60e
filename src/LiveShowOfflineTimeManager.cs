/*
 * Credits time spent away from the game to the live-show components on the same GameObject. A
 * timestamp under the "LiveShowLastTime" PlayerPrefs key is written when the app quits or is
 * paused. On start (after a one-second delay) and on resume, the elapsed time since that stamp
 * does three things: it adds one gift per full 600 seconds to LiveShowMatch.GiftNum, capped at 10;
 * it is added to LiveShowMainCode.MaxGiftTime; and it counts down WaitTime or MatchTime depending
 * on LiveShowType. The resume path then rewrites the stamp, so the next absence is measured from
 * that moment.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TimeType = LivePanelMediator.TimeType;

/// <summary>
/// 离线领取礼物
/// </summary>
public class LiveShowOfflineTimeManager : MonoBehaviour {

    /// <summary>
    /// Cached lazily: the first access searches the loaded scene, and the result stays null if no
    /// instance exists.
    /// </summary>
    private static LiveShowOfflineTimeManager _instance;
    public static LiveShowOfflineTimeManager Instance {
        get {
            if (_instance == null)
                _instance = GameObject.FindObjectOfType<LiveShowOfflineTimeManager>();
            return _instance;
        }
    }

    void Start() {
        // 进入游戏时，领取离线奖励
        Invoke("GetOffLine", 1f);
    }

    /// <summary>
    /// 领取相关项
    /// </summary>
    public void GetOffLine() {
        // Integer division truncates, so 1500 seconds away gives 1500 / 600 = 2 gifts and 599
        // seconds gives none. Each GetOfflineTimeToInt call rereads both the clock and the stored
        // stamp.
        transform.GetComponent<LiveShowMatch>().GiftNum += GetOfflineTimeToInt() / 600;
        print(GetOfflineTimeToInt() / 600);
        transform.GetComponent<LiveShowMainCode>().MaxGiftTime += GetOfflineTimeToInt();
        // The clamp runs after the addition, so 8 + 5 becomes 10.
        if (transform.GetComponent<LiveShowMatch>().GiftNum >10) {
            transform.GetComponent<LiveShowMatch>().GiftNum=10;

        }
        // Type 0 reduces WaitTime, type 1 reduces MatchTime and type 2 leaves both untouched. A
        // counter already at 0 is skipped.
        switch (transform.GetComponent<LiveShowMainCode>().LiveShowType) {
            case 0:
                print(transform.GetComponent<LiveShowMainCode>().WaitTime);
                if (transform.GetComponent<LiveShowMainCode>().WaitTime > 0) {
                    // Subtraction clamps at zero: WaitTime 300 with 1500 seconds away gives 300 -
                    // 1500 <= 0, so WaitTime becomes 0 rather than negative.
                    if (transform.GetComponent<LiveShowMainCode>().WaitTime - GetOfflineTimeToInt() > 0) {
                        transform.GetComponent<LiveShowMainCode>().WaitTime = transform.GetComponent<LiveShowMainCode>().WaitTime - GetOfflineTimeToInt();
                    }
                    else {
                        transform.GetComponent<LiveShowMainCode>().WaitTime = 0;
                    }
                }
                break;
            case 1:
                if (transform.GetComponent<LiveShowMainCode>().MatchTime > 0) {
                    if (transform.GetComponent<LiveShowMainCode>().MatchTime - GetOfflineTimeToInt() > 0) {
                        transform.GetComponent<LiveShowMainCode>().MatchTime = transform.GetComponent<LiveShowMainCode>().MatchTime - GetOfflineTimeToInt();
                    }
                    else {
                        transform.GetComponent<LiveShowMainCode>().MatchTime = 0;
                    }
                }
                break;
            case 2:
                break;
        }
    }
    /// <summary>
    /// 游戏退出时，保存当前时间
    /// </summary>
    void OnApplicationQuit() {
        // ToBinary keeps the ticks together with the DateTime Kind, so FromBinary can rebuild the
        // same local time. It is stored as a string because PlayerPrefs has no long setter.
        PlayerPrefs.SetString("LiveShowLastTime", System.DateTime.Now.ToBinary().ToString());//保存退出时间
    }

    void OnApplicationPause(bool isPause) {
        // 如果被挂起，也保存时间
        if (isPause) {
            PlayerPrefs.SetString("LiveShowLastTime", System.DateTime.Now.ToBinary().ToString());
        }
        else {//回到游戏时，领取离线奖励
            // Same crediting as GetOffLine, written inline; a change to one copy has to be
            // repeated in the other.
            transform.GetComponent<LiveShowMatch>().GiftNum += GetOfflineTimeToInt() / 600;
            print(GetOfflineTimeToInt() / 600);
            transform.GetComponent<LiveShowMainCode>().MaxGiftTime += GetOfflineTimeToInt();
            if (transform.GetComponent<LiveShowMatch>().GiftNum > 10) {
                transform.GetComponent<LiveShowMatch>().GiftNum = 10;

            }
            switch (transform.GetComponent<LiveShowMainCode>().LiveShowType) {
                case 0:
                    if (transform.GetComponent<LiveShowMainCode>().WaitTime > 0) {
                        if (transform.GetComponent<LiveShowMainCode>().WaitTime - GetOfflineTimeToInt() > 0) {
                            transform.GetComponent<LiveShowMainCode>().WaitTime = transform.GetComponent<LiveShowMainCode>().WaitTime - GetOfflineTimeToInt();
                        }
                        else {
                            transform.GetComponent<LiveShowMainCode>().WaitTime = 0;
                        }
                    }
                    break;
                case 1:
                    if (transform.GetComponent<LiveShowMainCode>().MatchTime > 0) {
                        if (transform.GetComponent<LiveShowMainCode>().MatchTime - GetOfflineTimeToInt() > 0) {
                            transform.GetComponent<LiveShowMainCode>().MatchTime = transform.GetComponent<LiveShowMainCode>().MatchTime - GetOfflineTimeToInt();
                        }
                        else {
                            transform.GetComponent<LiveShowMainCode>().MatchTime = 0;
                        }
                    }
                    break;
                case 2:
                    break;
            }
            // Resetting the stamp after crediting keeps the same absence from being counted again
            // on the next resume.
            PlayerPrefs.SetString("LiveShowLastTime", System.DateTime.Now.ToBinary().ToString());
        }
    }
    /// <summary>
    /// 获取时间差 默认以秒为单位
    /// </summary>
    /// <returns>The offline time to int.</returns>
    /// <param name="type">Type.</param>
    public int GetOfflineTimeToInt(TimeType type = TimeType.Second) {
        System.DateTime newDateTime1 = System.DateTime.Now;
        // If no stamp has been saved yet, the default is the current time, so the difference is
        // about zero and nothing is credited. Convert.ToInt64 throws if the stored string is not a
        // number.
        long oldlongTime = System.Convert.ToInt64(PlayerPrefs.GetString("LiveShowLastTime", System.DateTime.Now.ToBinary().ToString()));
        System.DateTime oldTime = System.DateTime.FromBinary(oldlongTime);
        // 离线时间
        System.TimeSpan timeSub = newDateTime1.Subtract(oldTime);
        // The cast truncates toward zero. TimeType values other than Hour, Minute and Second fall
        // back to whole minutes.
        switch (type) {
            case TimeType.Hour: return (int)timeSub.TotalHours;
            case TimeType.Minute: return (int)timeSub.TotalMinutes;
            case TimeType.Second: return (int)timeSub.TotalSeconds;
            default: return (int)timeSub.TotalMinutes;
        }
    }
    /// <summary>
    /// 获取时间差 默认以分钟为单位
    /// </summary>
    /// <returns>The offline time to double.</returns>
    /// <param name="type">Type.</param>
    public double GetOfflineTimeToDouble(TimeType type = TimeType.Minute) {
        System.DateTime newDateTime1 = System.DateTime.Now;
        long oldlongTime = System.Convert.ToInt64(PlayerPrefs.GetString("LiveShowLastTime", System.DateTime.Now.ToBinary().ToString()));
        System.DateTime oldTime = System.DateTime.FromBinary(oldlongTime);
        // 离线时间
        System.TimeSpan timeSub = newDateTime1.Subtract(oldTime);
        // Returns fractional values and defaults to minutes, e.g. 90 seconds away gives 1.5.
        switch (type) {
            case TimeType.Hour: return timeSub.TotalHours;
            case TimeType.Minute: return timeSub.TotalMinutes;
            case TimeType.Second: return timeSub.TotalSeconds;
            default: return timeSub.TotalMinutes;
        }
    }
}
