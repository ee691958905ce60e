/*
 * Shows and hides the live contest panels under the child "Live" according to
 * LiveShowMainCode.LiveShowType on the same GameObject. Type 0 waits for WaitTime to reach zero, 1
 * shows the match and 2 shows the result. Start looks up the entry label, red dot and game button
 * among the parent's children. OpenGamePanelFF starts OpenGamePanel once, and it then repeats
 * every second to refresh the label, the countdown and the red-tag command. The remaining methods
 * open or close single Live sub-panels.
 */
using UnityEngine;
using UnityEngine.UI;
using valsano.Core;
/// <summary>
/// 直播大赛界面显示和隐藏
/// </summary>
public class OpenAndCloseLiveShow : MonoBehaviour {
    public GameObject LiveShowGameText;
    public GameObject LiveShowRedPot;
    public GameObject GameBtn;
    private bool isOpeningGamePanel;


    void Start() {
        // Paths are resolved relative to the parent; if an object is missing, Find returns null
        // and .gameObject throws here.
        LiveShowGameText = this.transform.parent.Find("GamePanel/LiveShow/LiveShowGameText").gameObject;
        LiveShowRedPot = this.transform.parent.Find("DownBtnPanel/GameBtn/RedImage").gameObject;
        GameBtn = this.transform.parent.Find("DownBtnPanel/GameBtn").gameObject;

    }
    /// <summary>
    /// 初始打开计时
    /// </summary>
    public void OpenGamePanelFF() {
        // Prevents repeated calls from stacking several repeating timers. The flag is never
        // cleared in this class.
        if (isOpeningGamePanel)
            return;
        isOpeningGamePanel = true;
        // Calls by method name, first immediately, then once per second.
        this.InvokeRepeating("OpenGamePanel", 0, 1);
    }

    /// <summary>
    /// 直播大赛界面开关
    /// </summary>
    public void OpenLiveShow(bool show) {
        //show表示由玩家手动打开还是系统自动开启 false表示系统打开
        if (show) {
            this.transform.Find("Live").gameObject.SetActive(true);
        }

        // When show is false, the Live root is left as it was and only the state-specific children
        // change, except that type 0 may close it.
        switch (this.transform.GetComponent<LiveShowMainCode>().LiveShowType) {
            case 0:
                if (this.transform.GetComponent<LiveShowMainCode>().WaitTime <= 0) {
                    //界面开启规定
                    this.transform.Find("Live/Join").gameObject.SetActive(true);
                }
                else {
                    // The tip appears only when the player opened the panel; an automatic open
                    // closes silently.
                    if (show) {
                        valsano.Core.MainCommand.Send("TipsPanel_ShowTextTips", "未到参赛时间！");
                    }
                    this.transform.Find("Live").gameObject.SetActive(false);
                    valsano.Core.MainCommand.Send("LivePanel_Close");
                }
                break;
            case 1:
                // Types 1 and 2 show their own panel and hide the other two, so only one of Join,
                // Match and Result is active.
                this.transform.Find("Live/Match").gameObject.SetActive(true);
                this.transform.Find("Live/Join").gameObject.SetActive(false);
                this.transform.Find("Live/Result").gameObject.SetActive(false);

                break;
            case 2:
                this.transform.Find("Live/Result").gameObject.SetActive(true);
                this.transform.Find("Live/Match").gameObject.SetActive(false);
                this.transform.Find("Live/Join").gameObject.SetActive(false);
                break;
        }


    }

    /// <summary>
    /// 打开规则界面
    /// </summary>
    public void DiscriptionPanelOpenLiveShow() {
        this.transform.Find("Live").gameObject.SetActive(true);
        this.transform.Find("Live/DiscriptionPanel").gameObject.SetActive(true);
    }
    /// <summary>
    /// 打开竞局
    /// </summary>
    public void MatchOpenLiveShow() {
        this.transform.Find("Live").gameObject.SetActive(true);
        this.transform.Find("Live/Match").gameObject.SetActive(true);
    }
    /// <summary>
    /// 关闭报名界面
    /// </summary>
    public void JoinCloseLiveShow() {
        this.transform.Find("Live").gameObject.SetActive(false);
        this.transform.Find("Live/Join").gameObject.SetActive(false);
    }
    /// <summary>
    /// 关闭竞局
    /// </summary>
    public void MatchCloseLiveShow() {
        this.transform.Find("Live").gameObject.SetActive(false);
        this.transform.Find("Live/Match").gameObject.SetActive(false);
        MainCommand.Send("LivePanel_Close");
        // Besides closing the panel, sends a cancel command through MainCommand for any other
        // listeners.
        MainCommand.Send("取消");
    }
    /// <summary>
    /// 关闭相关结算界面
    /// </summary>
    public void ResultCloseLiveShow() {
        this.transform.Find("Live").gameObject.SetActive(false);
        this.transform.Find("Live/Result").gameObject.SetActive(false);
    }
    /// <summary>
    /// 关闭规则界面
    /// </summary>
    public void DiscriptionPanelCloseLiveShow() {
        this.transform.Find("Live/DiscriptionPanel").gameObject.SetActive(false);
    }

    /// <summary>
    /// 直播大赛游戏界面打开
    /// </summary>
    public void OpenGamePanel() {
        switch (this.transform.GetComponent<LiveShowMainCode>().LiveShowType) {
            case 0:
                if (this.transform.GetComponent<LiveShowMainCode>().WaitTime <= 0) {
                    LiveShowGameText.GetComponent<Text>().text = "点击立即参加";
                    this.transform.GetComponent<LiveShowMainCode>().WaitTimeCountDownText.gameObject.SetActive(false);
                    // The red tag is turned on only when the button's first child image is fully
                    // opaque white. Otherwise nothing is sent in this branch, and the previous tag
                    // state remains.
                    if (GameBtn.transform.GetChild(0).GetComponent<Image>().color == new Color32(255, 255, 255, 255)) {
                        MainCommand.Send("YuLePanel_RedTag", true);
                    }
                }
                else {
                    LiveShowGameText.GetComponent<Text>().text = "主播休息中";
                    // While waiting, the countdown text stays visible and the red tag is cleared.
                    this.transform.GetComponent<LiveShowMainCode>().WaitTimeCountDownText.gameObject.SetActive(true);
                    MainCommand.Send("YuLePanel_RedTag", false);
                }
                break;
            case 1:
                LiveShowGameText.GetComponent<Text>().text = "直播中";
                this.transform.GetComponent<LiveShowMainCode>().WaitTimeCountDownText.gameObject.SetActive(true);
                MainCommand.Send("YuLePanel_RedTag", false);
                break;
            case 2:
                LiveShowGameText.GetComponent<Text>().text = "奖励尚未领取";
                this.transform.GetComponent<LiveShowMainCode>().WaitTimeCountDownText.gameObject.SetActive(false);
                // The result state always requests the red tag, matching the label that the reward
                // is unclaimed.
                MainCommand.Send("YuLePanel_RedTag", true);
                break;
        }

    }
}
