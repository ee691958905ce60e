/*
 * Waits a fixed frame count after becoming active, then runs two combo checks in turn and finally
 * shows the result screen. JudgeComboTimes holds the step: Combo1 is checked once, Combo2 only
 * after Combo1 is inactive, and the result only once both popups are inactive; it then disables
 * itself, resets its counters and starts the pillar chain at pillar 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakingMovie : MonoBehaviour     //脚本里用做延迟的  场景里横移效果固定延迟2秒结束
{            //时间到达后判定 是否满足连击条件
    public float MakingTime;
    private int JudgeComboTimes = 1;   //判定连击的顺序从1开始叠加  分开判定要快
    public GameObject MovieResult;
    public GameObject PlayMoviePanel;
    public GameObject Combo1;
    public GameObject Combo2;

    private void Start()
    {
        MakingTime = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        // A fixed 0.02 per frame, not Time.deltaTime: 2 is reached after 100 frames, which is two
        // seconds only at 50 frames per second.
        MakingTime += 0.02f;
        if (MakingTime >= 2f)
        {
            if (JudgeComboTimes == 1)
            {
                JudgeCombo1();
                JudgeComboTimes = 2;
            }

            if (Combo1.activeSelf == false && JudgeComboTimes == 2)   //判断一次
            {
                JudgeCombo2();
                JudgeComboTimes = 3;
            }
            
            if (Combo1.activeSelf == false && Combo2.activeSelf == false)   //没有连击激活  执行执行延迟 两个同时存在执行  按照顺序执行
            {
                MovieResult.SetActive(true);
                // Deactivating stops Update; Start does not run again on reactivation, so the
                // resets just below are what restart the timer.
                this.gameObject.SetActive(false);
                PlayMoviePanel.transform.GetComponent<PlayMovieMain>().StartUpPillar(1);   //调用这个函数启动一个对柱颜色的数值
                MakingTime = 0;    //清空数值等待下一次循环
                JudgeComboTimes = 1;
            }
        }
    }

    public void JudgeCombo1()
    {
        if (Combo1.transform.Find("Text2").transform.Find("Text").GetComponent<Text>().text != string.Empty)    
        {
            Combo1.SetActive(true);
        }
    }

    public void JudgeCombo2()
    {
        if (Combo2.transform.Find("FigureImgContent").transform.Find("FigureImg1").gameObject.activeSelf ||
            Combo2.transform.Find("FigureImgContent").transform.Find("FigureImg2").gameObject.activeSelf ||
            Combo2.transform.Find("FigureImgContent").transform.Find("FigureImg3").gameObject.activeSelf )    
        {
            Combo2.SetActive(true);
        }
    }
}
