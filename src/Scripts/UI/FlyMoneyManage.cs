/*
 * Runs a recurring clickable coin pickup on this object's two children, one large and one small.
 * Start caches the children, their positions and labels, then a chain of coroutines started by
 * name drives the cycle: after 30 seconds one child is picked at random and priced, it wanders
 * inside a box for 30 seconds, slides off to the left, and 180 seconds later the cycle restarts. A
 * click stops every coroutine of the chain, hides the coin, schedules the restart and pays
 * nowMoneyNum, through AdsControl for the large coin or directly through CoinAdd for the small
 * one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using valsano.Core;

/// <summary>
/// 黄金小鸟移动
/// </summary>
/// 
public class FlyMoneyManage: MonoBehaviour {

    GameObject flyMoneyMore;
    GameObject flyMoneylittle;

    double turnOnTimeBool;

    Vector3 moneyFlyMorePosition;
    Vector3 littleFlyMorePosition;
    Text text_Little;
    Text text_Big;

    /// <summary>
    /// Amount of the coin currently shown; SetFlyMoney overwrites it on each spawn and the click
    /// handler pays whatever it holds, so the payout is fixed when the coin appears, not when it is
    /// clicked.
    /// </summary>
    LargeValue nowMoneyNum = 0;
    void Start()
    {
        IntFlyMoneyObj();
        OpenFlyMoney();
    }
    // Use this for initialization
    /// <summary>
    /// 开始初始化（金币大小，金币父物体，初始位置，按钮名称）
    /// </summary>
    void IntFlyMoneyObj()
    {
        // Children are found by name and each label is the child's first child, so renaming or
        // reordering them makes Start throw on the null result.
        flyMoneyMore = transform.Find("FlyMoneyObjMore").gameObject;
        flyMoneylittle= transform.Find("FlyMoneyObjLittle").gameObject;

        moneyFlyMorePosition = flyMoneyMore.transform.localPosition;
        littleFlyMorePosition = flyMoneylittle.transform.localPosition;

        text_Big = flyMoneyMore.transform.GetChild(0).GetComponent<Text>();
        text_Little = flyMoneylittle.transform.GetChild(0).GetComponent<Text>();
    }

    void IntReplayPosition()
    {
        flyMoneyMore.transform.localPosition = moneyFlyMorePosition;
        flyMoneylittle.transform.localPosition = littleFlyMorePosition;

        flyMoneyMore.SetActive(true);
        flyMoneylittle.SetActive(true);
    }

    void OpenFlyMoney()
    {
        // Coroutines started with a string can only be stopped with the same string, which is why
        // every coroutine in this cycle is started by name.
        StopCoroutine("MoveFlyMoney");
        IntReplayPosition();
        StartCoroutine("ShowFlyMoney");
    }

    void IntSetButton(GameObject buttonObj,bool boolType)
    {
        // Listeners are cleared first because RandomFlyMoney rebinds the button on every spawn;
        // without this each cycle would stack another payout handler.
        buttonObj.GetComponent<Button>().onClick.RemoveAllListeners();
        buttonObj.GetComponent<Button>().onClick.AddListener(() => {
            GetFlyMoneyMore(boolType, buttonObj);
        });
    }

    GameObject RandomFlyMoney()
    {
        // The large coin is worth 300 seconds of income and pays through the ad path; the small
        // one is worth 60 seconds and pays directly.
        bool randomNum = ToolFunc.toolInstance.Fuc_PositiveAndNegative();
        if (randomNum)
        {
            flyMoneyMore.SetActive(true);
            IntSetButton(flyMoneyMore, true);
           text_Big.text= SetFlyMoney(300);
            return flyMoneyMore;
        }
        else {
            flyMoneylittle.SetActive(true);
            text_Little.text = SetFlyMoney(60);
            IntSetButton(flyMoneylittle, false);
            return flyMoneylittle;
        }
    }
    //出现方式
    IEnumerator ShowFlyMoney()
    {
        yield return new WaitForSeconds(30f);
        GameObject targetObj = RandomFlyMoney();
        StartCoroutine("MoveFlyMoney",targetObj.transform);
    }

    //出现函数
    IEnumerator MoveFlyMoney(Transform targetTrans)
    {
        float target_X = targetTrans.localPosition.x;
        float target_Y = targetTrans.localPosition.y;

        float speedTemp = 100f;
        float speedX = speedTemp;
        float speedY = speedTemp;
        float tempChangeDirAddTime = 0;
        float changeDirWaitTime = 0;

        bool changeDir = false;

        float timeAddAll = 0;
        while (true) {
            yield return null;

            //计算总时间，让金币超时消失
            timeAddAll += Time.deltaTime;
            if (timeAddAll > 30) {
                CoinLeave(targetTrans);
                break;
            }
            //判断是否需要随机变向
            if (!changeDir) {
                // While changeDir is false it is updated through Fuc_BoolChange and a new wait of
                // RandomOneNumResult(3, 7) seconds is drawn.
                changeDir = ToolFunc.toolInstance.Fuc_BoolChange(changeDir);
                changeDirWaitTime = ToolFunc.toolInstance.RandomOneNumResult(3, 7);
            }

            //方向改变的时间判断
            tempChangeDirAddTime += Time.deltaTime;
            // Once the accumulated time passes that wait, the timer restarts and one axis, chosen
            // at random, has its speed passed through ChangeNumDir.
            if (tempChangeDirAddTime > changeDirWaitTime)
            {
                tempChangeDirAddTime = 0;
                changeDir = ToolFunc.toolInstance.Fuc_BoolChange(changeDir);
                bool upDown = ToolFunc.toolInstance.Fuc_PositiveAndNegative();
                if (upDown)
                {
                    speedY = ToolFunc.toolInstance.ChangeNumDir(speedY);
                }
                else {
                    speedX = ToolFunc.toolInstance.ChangeNumDir(speedX);
                }
            }

            //进入后判断 是否超出范围限制
            if (target_X > 300)
            {
                // Bounds are checked after the random turn, so they win: a coin at x = 305 gets
                // speedX = -100 whatever the turn chose, keeping it near ±300 by ±500 local units.
                speedX = -speedTemp;
            }
            else if (target_X < -300)
            {
                speedX = speedTemp;
            }

            if (target_Y > 500)
            {
                speedY = -speedTemp;
            }
            else if (target_Y < -500)
            {
                speedY = speedTemp;
            }

            //进行移动
            target_X += speedX * Time.deltaTime;
            // Speed times frame time gives 100 units per second on each axis; writing a Vector2
            // sets z to 0.
            target_Y += speedY * Time.deltaTime;
            targetTrans.localPosition =new Vector2(target_X, target_Y);
        }
    }
    void CoinLeave(Transform targetTrans) {
        StartCoroutine("MoveOverCoin", targetTrans);
    }
    //退出方式
    IEnumerator MoveOverCoin(Transform targetTrans)
    {
        float target_X = targetTrans.localPosition.x;
        float target_Y = targetTrans.localPosition.y;
        float speedX = 100f;
        while (true) {
            yield return null;

            // Slides left at 100 units per second from wherever the wander ended, keeping y; below
            // x = -738 it stops and schedules the next cycle.
            target_X -= speedX * Time.deltaTime;
            targetTrans.localPosition = new Vector2(target_X, target_Y);
            if (target_X < -738) {
                IntTimeRePlay();
                break;
            }
        }
    }

    //设置时间再次重播
    void IntTimeRePlay()
    {
        StartCoroutine("TimeReplay");
    }

    IEnumerator TimeReplay()
    {
        yield return new WaitForSeconds(180f);
        OpenFlyMoney();
    }
    //关闭移动
    void OverMover()
    {
        // Stopping every named coroutine lets a click end the cycle in any phase; GetFlyMoneyFunc
        // then schedules the restart.
        StopCoroutine("MoveOverCoin");
        StopCoroutine("MoveFlyMoney");
        StopCoroutine("ShowFlyMoney");
        StopCoroutine("TimeReplay");
    }
    //内部函数：关闭金钱
    void GetFlyMoneyFunc(GameObject tarGetObj)
    {
        Debug.Log("set++");
        EffectToolFuc.effectToolInstance.ShowGetMoney_Effect(tarGetObj.transform.localPosition);
        tarGetObj.SetActive(false);
        IntTimeRePlay();
    }

    void GetFlyMoneyMore(bool watchTvBool,GameObject gameObj)
    {
        //打断动作
        OverMover();

        //关闭金钱
        GetFlyMoneyFunc(gameObj);

        // For the large coin the amount is handed over through conAddAdsFly before ShowReward(8),
        // so payment then rests with AdsControl.
        if (watchTvBool) {
            AdsControl.instanceAdsControl.conAddAdsFly = nowMoneyNum;
            AdsControl.instanceAdsControl.ShowReward (8);
        }
        else {
            EffectToolFuc.effectToolInstance.CoinAdd(nowMoneyNum);
        }
          
    }

    //单独展示金币


    void SetSingleMoney()
    {

    }
    string SetFlyMoney(int sec)
    {
        //计算产出金额
        LargeValue tempNum = EffectToolFuc.effectToolInstance.GetSecCoinNow();
        // Example: if GetSecCoinNow returns 5, the large coin is worth 5 × 300 = 1500 and the
        // small one 5 × 60 = 300, and the formatted value goes on the label.
        tempNum *= sec;

        nowMoneyNum = tempNum;
        return EffectToolFuc.effectToolInstance.TextNumShow(tempNum);
    }

    void GetMoney(int secAdd)
    {
        EffectToolFuc.effectToolInstance.CoinAdd_Sec_Manage(secAdd);
    }
}
