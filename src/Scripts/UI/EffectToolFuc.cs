/*
 * Scene-wide effect helper reached through a static instance set in Awake. It caches the latest
 * PlayerInfo for per-second income and turns requests for tips, coin gains and money effects into
 * MainCommand messages. It also shows a timed full-screen click blocker and loads sprites by
 * trying each asset bundle path in turn. Mini-game buttons are unlocked by showing them, fading
 * them to white, pulsing their scale and saving a flag.
 */
using System;
using System.Collections;
using RenreVo.core.AssetManagement;
using UnityEngine;
using UnityEngine.UI;
using valsano.Core;

/// <summary>
/// 特效工具：场景中各种提示、遮罩、飘字等效果的统一入口
/// </summary>
public class EffectToolFuc : MonoBehaviour
{
    public static EffectToolFuc effectToolInstance;   //当前脚本实例

    public ObjUnlockFuc objUnlockFuc;   //小游戏按钮解锁效果

    public GameObject maskAll;   //全屏遮罩：动画播放时挡住所有点击
    public GameObject backAll;   //全屏黑色背景：对话和弹窗时压暗后面的界面
    public GameObject flyMoneyObj;   //飞钱（黄金小鸟）
    public Text heikaAddText;   //看广告领黑卡面板：今日剩余次数

    /// <summary>
    /// This is null until UpdateData is first called; GetSecCoinNow and CoinAdd_Sec_Manage throw
    /// before then.
    /// </summary>
    private PlayerInfo playerInfo;   //最新的玩家数据

    //零散图片所在的资源包：度假村建筑图标（travel1～13）、海天盛筵倒计时数字（0～9）
    private string[] spritePathArr = new string[] { "Assets/Resources/Textures/Travel", "Assets/Resources/Textures/海天/数字" };

    private void Awake()
    {
        effectToolInstance = this;
    }

    /// <summary>
    /// 玩家数据更新时记录最新数据，特效按它计算金币
    /// </summary>
    public void UpdateData(PlayerInfo info)
    {
        playerInfo = info;
    }

    #region 飘字 遮罩
    /// <summary>
    /// 飘字提示
    /// </summary>
    public void FlyTalk(string talkStr)
    {
        MainCommand.Send("TipsPanel_ShowTextTips", talkStr);
    }

    /// <summary>
    /// 打开全屏遮罩，指定秒数后关闭（动画期间不能点击）
    /// </summary>
    public void StartMask(int maskSec)
    {
        // Overlapping calls are not merged: if a 3 s mask and a 1 s mask start together, the 1 s
        // coroutine hides maskAll after one second.
        StartCoroutine("MaskTime", maskSec);
    }

    IEnumerator MaskTime(int maskSec)
    {
        maskAll.SetActive(true);
        yield return new WaitForSeconds(maskSec);
        maskAll.SetActive(false);
    }
    #endregion

    #region 图片
    /// <summary>
    /// 按名字加载图片，加载完成后回调
    /// </summary>
    public void LoadSprite(string spriteName, Action<Sprite> loadedAction)
    {
        LoadSpriteInPath(0, spriteName, loadedAction);
    }

    //在第 pathIndex 个资源包里找图片，没有就找下一个
    void LoadSpriteInPath(int pathIndex, string spriteName, Action<Sprite> loadedAction)
    {
        AssetManagement.LoadAssetAsync(spritePathArr[pathIndex], (ar) =>
        {
            // Callbacks that arrive before loading finishes are ignored; only the finished result
            // is examined.
            if (!ar.isDone)
            {
                return;
            }
            // A bundle that failed to load is treated like one that lacks the sprite, so the
            // search moves on to the next path.
            Sprite sprite = string.IsNullOrEmpty(ar.Error) ? ar.Get<Sprite>(spriteName) : null;
            if (sprite != null)
            {
                loadedAction(sprite);
            }
            else if (pathIndex + 1 < spritePathArr.Length)
            {
                LoadSpriteInPath(pathIndex + 1, spriteName, loadedAction);
            }
            else
            {
                // This is reached only after the last path fails; loadedAction is then never
                // called, so the caller gets no failure signal.
                Debug.LogError("加载图片 " + spriteName + " 失败：" + ar.Error + " url: " + ar.URL);
            }
        });
    }
    #endregion

    #region 金币 黑卡
    /// <summary>
    /// 获得金币的特效
    /// </summary>
    public void ShowGetMoney_Effect(Vector3 effectPos)
    {
        MainCommand.Send("AddMoneyEffectPanel_Open", (Vector2)effectPos);
    }

    /// <summary>
    /// 现在每秒的收益
    /// </summary>
    public LargeValue GetSecCoinNow()
    {
        return playerInfo.EarningsPerSecond;
    }

    /// <summary>
    /// 增加金币（败家币）
    /// </summary>
    public void CoinAdd(LargeValue coinNum)
    {
        MainCommand.Send("MiddlePanel_MakeMoney_Money", coinNum);
    }

    /// <summary>
    /// 增加指定秒数的收益
    /// </summary>
    public void CoinAdd_Sec_Manage(int secNum)
    {
        // For example, 60 seconds at 1000 per second sends a gain of 60000 through the MiddlePanel
        // coin command.
        CoinAdd(GetSecCoinNow() * secNum);
    }

    /// <summary>
    /// 金币数字的显示文字（万、亿……）
    /// </summary>
    public string TextNumShow(LargeValue coinNum)
    {
        return coinNum.ToViewString();
    }

    /// <summary>
    /// 增加黑卡
    /// </summary>
    public void BlackAdd(int blackNum)
    {
        GameManager.instanceGameManager.heikaTextUpdate(blackNum);
    }

    /// <summary>
    /// 每日任务（打卡）进度加一：旧版打卡面板（场景中放了 GameManager 时）计数；
    /// 新版每日任务由 PlayerInfo 的 Task_ 计数（调用处已经加过）
    /// </summary>
    public void DakaSet(int taskNum)
    {
        if (GameManager.instanceGameManager != null)
        {
            GameManager.instanceGameManager.meiriTaskUpdate(taskNum);
        }
    }
    #endregion

    #region 小游戏按钮 新店
    /// <summary>
    /// 手机屏幕电影院升到指定等级：展示第 talk 个小游戏按钮
    /// </summary>
    public void OpenButton_Effect1(int level, int talk)
    {
        ShowFuncButton(talk);
    }

    /// <summary>
    /// 垃圾股投资公司升到指定等级：展示第 talk 个小游戏按钮
    /// </summary>
    public void OpenButton_Effect2(int level, int talk)
    {
        ShowFuncButton(talk);
    }

    /// <summary>
    /// 金币达到要求：展示第 talk 个小游戏按钮
    /// </summary>
    public void OpenButton_Effect3(int talk)
    {
        ShowFuncButton(talk);
    }

    /// <summary>
    /// 金币达到要求：展示海天盛筵按钮（第 talk 个），并开始海天盛筵的引导对话
    /// </summary>
    public void OpenButton_EffectHaitian(int talk)
    {
        ShowFuncButton(talk);
        NoviceGuide.instanceNovice.StartOrigenTalk(3);
    }

    //展示小游戏按钮：显示按钮，颜色过渡为白色，放大效果，存档（读档时 Game_JsonWrite 照此恢复）
    void ShowFuncButton(int typeNum)
    {
        // typeNum indexes funcButtonObjArr directly, so it must be in range; the saved flag is
        // keyed by the same number.
        objUnlockFuc.SetUnOpenButtonObjFalse(typeNum);
        ToolFunc.toolInstance.ColorTo(objUnlockFuc.funcButtonObjArr[typeNum].GetComponent<Image>(), Color.white, 0.5f);
        objUnlockFuc.OpenEffect(typeNum);
        Game_JsonWrite.gameSaveInstance.SaveEffectScaleBool(typeNum, true);
    }

    /// <summary>
    /// 新店开张的提示
    /// </summary>
    public void ShowShop_OpenNew(int itemNum)
    {
        // itemNum is 1-based: itemNum 1 reads itemList[0].
        FlyTalk("新店开张：" + GameManager.itemList[itemNum - 1].name);
    }
    #endregion
}
