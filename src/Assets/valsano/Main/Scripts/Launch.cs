/*
 * Boots the app from a scene-persistent component: Start initialises the analytics SDKs, then
 * loops unloading unused assets at random intervals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Launch : MonoBehaviour
{
    static private Launch _Launch;

    void Awake()
    {
        _Launch = this;
        DontDestroyOnLoad(this);
    }
    void Start()
    {
        Debug.Log("Launch 程序启动！");
        valsano.BuglySDK.Init();

        //巨量sdk初始化
        valsano.JuLiangSDK.gt_init_info();

        // 初始化统计sdk
        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "TalkingData");

        TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());

        Tracking.Instance.init("YOUR_TRACKING_APP_KEY", "_default_");
        Tracking.Instance.register(TalkingDataGA.GetDeviceId());

        //定时器
        StartCoroutine(gc());

    }


    /// <summary>
    /// Needs Awake to have stored _Launch first; adds Main to the same object and starts its init
    /// chain.
    /// </summary>
    static public void Init(System.Action action)
    {
        _Launch.gameObject.AddComponent<Main>().StartInit(action);
    }

    IEnumerator gc()
    {
        // Random.Range with ints excludes the upper bound, so each wait is 1 to 9 real seconds,
        // unaffected by time scale.
        yield return new WaitForSecondsRealtime(Random.Range(1, 10));
        Resources.UnloadUnusedAssets();
        StartCoroutine(gc());
    }
}
