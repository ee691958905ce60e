using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NoviceGuide : MonoBehaviour {
    public static NoviceGuide instanceNovice;

    public ScrollRect tempScroll;//操作区域
    public delegate void TalkDelegate(int index);//聊天委托

    /// <summary>
    /// Handler of the running stage, set in IntSetTypeTalkFunc; ButtonTalk calls it with each new
    /// index.
    /// </summary>
    TalkDelegate TalkType;
    public GameObject maskTop;//顶部遮罩
    public GameObject maskDown;//底部遮罩
    public GameObject maskSlider;//底部滚动遮罩
    public GameObject maskSlider2;//二指滚动遮罩
    public GameObject DoubleMask;//双指操作遮罩
    public GameObject SliderMask3;//第三次引导遮罩
    public GameObject sliderMaskShop1;//第二次引导遮罩

    public GameObject iconFiger;//指头图标
    public GameObject coinBtnObj;//按钮图标

    /// <summary>
    /// Set for 0.5 seconds after a click; ButtonTalk ignores clicks while it is true, so one tap
    /// cannot skip several lines.
    /// </summary>
    bool setButtonBool;//暂停按钮

    Text talkPangbaiText;//对话内容框
    Text talkPeopleText;

    public Sprite[] headPortraitSpriteArr;
    GameObject people_Obj;//人物头像
    GameObject people_TalkCase;//人物对话框
    GameObject some_TalkCase;//其他对话框
    GameObject talkButton;//聊天按钮

    GameObject talkParentObj;
    /// <summary>
    /// Stage of the running dialogue; OverTalkSet uses it to choose which guidianceBoolArr flag to
    /// save.
    /// </summary>
    int gameTalk_MainNum = 0;//聊天类型

    Vector3 velocity = Vector3.zero;

    /// <summary>
    /// One entry per line of talkArr_Open, in the same order; 0 and 1 index headPortraitSpriteArr
    /// and 2 means narration with no portrait.
    /// </summary>
    int[] gameOpenTalk = new int[] {0,1,0, 0, 0, 1, 2, 2, 2, 2, 2 ,2};//开局对话顺序(头部显示类型)

    string[] talkArr_Open = new string[] { "那边的富二代！没错，就是你！找了你好久", "？", "我是国际败家联合协会的工作人员！你的败家行为已经得到了我们的认可！", "一个成熟的富二代该懂的如何向全世界展示家族的实力！", "我们现在正式对你发起第一届国际败家大赛的参赛邀请！",  "开玩笑，论败家我还没怕过谁！", "这里是由全球败家协会组织的第一届败家大赛。", "在这里你将和全世界最挥金如土的败家子们进行钞能力PK。", "现在解锁你的第一个不靠谱产业吧！", "只需要放着不管就可以替你赚钱啦，很方便吧~", "现在试试升级产业让它烧得更快！", "接下来就交给你啦！" };//开局对话文字
/*----------------------------------------------------------------------------------------------------*/

    int[] gameShopTalk = new int[]{1, 1, 0, 0, 1, 0, 1};
    /// <summary>
    /// gameShopTalk has 7 entries matching these 7 lines; the same one-to-one rule holds for the
    /// haitian pair (9 each) and the travel pair (7 each), so a line added to one array needs an
    /// entry in the other.
    /// </summary>
    string[] talkArr_Shop = new string[] { "对了。这个我知道是被我烧掉的钱数。", "那这个是什么啊？", "这是败家币，是国际败家联盟发行的货币，是你努力败家赚钱的证明！", "后面的是你每秒能获得的败家币数，升级产业，解锁新的产业也是需要用到败家币的！", "哦…这么方便的。", "败家币也是判断败家能力的标准，拥有最多败家币的人就会成为败家大赛的冠军！", "那可是好东西，我得搞多点！" };
    /*----------------------------------------------------------------------------------------------------*/

    int[] gameHaitianTalk = new int[] { 0, 1, 0, 1, 0, 1, 0, 1, 0 };
    string[] talkHaitian = new string[] { "告诉你一个好消息！", "什么好消息？", "由于你的精彩表现，国际败联授予了你举办海天盛筵的资格~", "什么盛筵？", "当你败家到了一定程度，就有资格举办败家嘉年华，在那里可以结识更多的大败家子！", "认识了又怎么样呢？", "那就会提升人气啊！有了人气就会提升你的赚钱power！", "那我要赶紧办起来了！", "要记得也带上我呀！" };//海天对话区（底部显示类型1 ， 顶部显示2）
    /*----------------------------------------------------------------------------------------------------*/

    int[] gameTravelTalk = new int[]{ 0, 0, 1, 0 ,0, 1,0};
    string[] talkTravelBuild = new string[] { "哇，好大一块地啊！" , "怎么什么都没有啊，不是已经可以开工了吗？" ,"……", "你该不是不知道怎么搞吧？","只要点下面的建设按钮就可以了呀！", "哦！学到了！", "建造设施需要用到许可证，想要尽早完工许可证是越多越好~" };
    /*----------------------------------------------------------------------------------------------------*/

    public GameObject topIconMaskGuide_2_0;
    public GameObject topIconMaskGuide_2_1;
    public GameObject topButtomMaskGuide;

    /// <summary>
    /// Line on screen; Int_SetTalkEveryStage resets it to 0 for each stage and ButtonTalk raises
    /// it.
    /// </summary>
    int setTalkIndex = 0;//当前对话index
    public GameObject parentTalkParent;//父级对话框

    /// <summary>
    /// Type array of the running stage; its length marks where the dialogue ends.
    /// </summary>
    int[] gameTypeCopy; 

    public GameManager manage_temp;

    /// <summary>
    /// 指火点击
    /// </summary>
    public GameObject figerIcon0;//底部点击图标
    public GameObject figerIcon1;//底部点击图标1
    public GameObject figerIcon2;//底部点击图标2
    public GameObject figerIcon3;//底部点击图标3

    /// <summary>
    /// 指火目标物
    /// </summary>
    public GameObject FigerDestination2;//底部建设设施
    public GameObject FigerDestination1;//开启设施遮罩
    public GameObject FigerDestination0;//开启获得收益
    public GameObject BaijiaBtn;//白奸按钮

    private void Awake()
    {
        instanceNovice = this;
        Int_ObjTalkParent();
    }

    void Start () {
		
	}
	/// <summary>
    /// 聊天
    /// </summary>
    void Int_ObjTalkParent() {
        parentTalkParent = transform.Find("parentTalk").gameObject;
        people_Obj = transform.Find("parentTalk/PeopleImage").gameObject;
        people_TalkCase = transform.Find("parentTalk/PeopleImage/PeopleTalkCase").gameObject;
        talkPeopleText = people_TalkCase.transform.Find("Text").GetComponent<Text>();

        some_TalkCase = transform.Find("parentTalk/PangbaiTalkCase").gameObject;
        talkPangbaiText = some_TalkCase.transform.Find("Text").GetComponent<Text>();

        talkButton = transform.Find("UI_TalkButton").gameObject;

        // This single listener is added in Awake; stages change what a click does by swapping
        // TalkType, not the listener.
        talkButton.GetComponent<Button>().onClick.AddListener(ButtonTalk);
    }

    /// <summary>
    /// 设置头像（开始阶段）
    /// </summary>
    /// <param name="index">index.</param>
    bool SetGameOpenImageShow(int index_temp)
    {
        int len = gameTypeCopy.Length;
        // The end check runs first: when index_temp equals the length the dialogue closes and true
        // is returned, so callers skip the text and never read past the array. Example: the
        // opening has 12 lines, so index 12 ends it.
        bool over = OverTalkSet(index_temp, gameTypeCopy);
        if (over){return true;}

        int typeNum = gameTypeCopy[index_temp];
        if (typeNum == 2)
        {
            if (people_Obj.activeSelf)
            {
                people_Obj.SetActive(false);
            }
            return false;
        }
        else
        {
            if (!people_Obj.activeInHierarchy)
            {
              people_Obj.SetActive(true);
            }
            
            // Types 0 and 1 index headPortraitSpriteArr directly, so it needs at least two
            // sprites.
            people_Obj.GetComponent<Image>().sprite = headPortraitSpriteArr[typeNum];
            return false;
        }
    }

    void SetGameOpenTextShow(int index, string[] targetStrArr)
    {
        int type = gameTypeCopy[index];
        string text = targetStrArr[index];
        // Only one box is visible at a time: a change of type activates the matching box and hides
        // the other.
        if (type == 2)
        {
            ToolFunc.toolInstance.ToTargetSocal(some_TalkCase.transform, 1, 0.2f, true);
            if (!some_TalkCase.activeInHierarchy)
            {
                some_TalkCase.SetActive(true);
                people_TalkCase.SetActive(false);
            }
            talkPangbaiText.text = text;
        }
        else
        {
            ToolFunc.toolInstance.ToTargetSocal(people_TalkCase.transform, 1, 0.2f, true);
            if (!people_TalkCase.activeInHierarchy)
            {
                people_TalkCase.SetActive(true);
                some_TalkCase.SetActive(false);
            }
            talkPeopleText.text = text;
        }
    }
    #region 遮罩
    /// <summary>
    /// 滑动屏幕操作
    /// </summary>
    void SetTempScroll(bool setTempBool) {
        tempScroll.vertical = setTempBool;
    }

    /// <summary>
    /// 按钮操作
    /// </summary>
    IEnumerator ButtonCd() {
        yield return new WaitForSeconds(0.5f);
        setButtonBool = false;
    }
    void OtherSetMsak(int tempIndex)
    {
        // Initial masks per stage: 0 and 1 set the opening and shop layouts, while 2 and 3 only
        // turn on backAll, which OverTalkSet turns off at the end.
        if (tempIndex == 0)
        {
            SliderMask3.SetActive(true);
            BaijiaBtn.SetActive(false);
        }
        if (tempIndex == 1) {
           
            sliderMaskShop1.SetActive(true);
            maskTop.SetActive(false);
            SliderMask3.SetActive(true);
            topIconMaskGuide_2_0.SetActive(true);
            EffectToolFuc.effectToolInstance.maskAll.SetActive(false);

            maskDown.SetActive(true);
            DoubleMask.SetActive(true);
            topButtomMaskGuide.SetActive(true);
            BaijiaBtn.SetActive(false);
        }

        if (tempIndex == 2) {
            EffectToolFuc.effectToolInstance.backAll.SetActive(true);
        }

        if (tempIndex == 3)
        {
            EffectToolFuc.effectToolInstance.backAll.SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// 开始聊天
    /// </summary>
    public void StartOrigenTalk(int indexTemp) {
        //本次聊天关联锁住OPen动作
        SetTempScroll(false);
        talkButton.SetActive(true);
        if (indexTemp < 2)//开局指定索引值 
        {
            //开始遮罩顶部和底部
            DoubleMask.SetActive(true);
            maskDown.SetActive(true);
            maskTop.SetActive(true);
        }
       
        IntSetTypeTalkFunc(indexTemp);
        gameTalk_MainNum = indexTemp;
    }

    bool OverTalkSet(int index, int[] ArrTalk) {
        // Cleanup on the last click: overlays off, dialogue and talk button hidden, stage flag
        // saved, scrolling and BaijiaBtn restored.
        if (index == ArrTalk.Length)
        {
            //解除大背景
            EffectToolFuc.effectToolInstance.maskAll.SetActive(false);
            //关闭自己
            parentTalkParent.SetActive(false);
            //关闭聊天点击
            talkButton.SetActive(false);
            //设置保存
            SetSave(gameTalk_MainNum);

            EffectToolFuc.effectToolInstance.backAll.SetActive(false);

            SetTempScroll(true);

            BaijiaBtn.SetActive(true);
            return true;
        }
        else {
            return false;
        }
    }

    //设置保存
    public void SetSave(int types) {
        // Indexed by stage number, so the array needs an entry for each stage from 0 to 3.
        Game_JsonWrite.gameSaveInstance.game_Status.guidianceBoolArr[types] = true;
    }


    void Int_SetTalkEveryStage() {
        setTalkIndex = 0;
        talkButton.SetActive(true);
        parentTalkParent.SetActive(true);
    }

    /// <summary>
    /// (传值：对话类型0）
    /// </summary>
    /// <param name="index_Now">Index_ now.</param>
    public void IntSetTypeTalkFunc(int index_Now)
    {
        Int_SetTalkEveryStage();
        switch (index_Now)
        {
            case 0:
                 gameTypeCopy = ToolFunc.toolInstance.SetTalkTypeCopy(gameOpenTalk);
                TalkType = Func_OpenGuidance;
                OtherSetMsak(0);

                break;

            case 1:
                gameTypeCopy = ToolFunc.toolInstance.SetTalkTypeCopy(gameShopTalk);
                TalkType = Func_Shopdance;
                OtherSetMsak(1);

                break;
            case 2:
                gameTypeCopy = ToolFunc.toolInstance.SetTalkTypeCopy(gameTravelTalk);
                TalkType = Func_TravelNovice;
                OtherSetMsak(2);
                break;
            case 3:
                gameTypeCopy = ToolFunc.toolInstance.SetTalkTypeCopy(gameHaitianTalk);
                TalkType = Func_haitianNovice;
                OtherSetMsak(3);
                break;

                
            default:break;
        }
        TalkType(0);
    }

    void ButtonTalk() {
        // Clicks are dropped while setButtonBool is true; ButtonCd clears it 0.5 seconds later.
        if (!setButtonBool)
        {
            setTalkIndex++;
            setButtonBool = true;
            StartCoroutine("ButtonCd");
            TalkType(setTalkIndex);
        }
    }
    //等待一秒后关闭滑动遮罩
    IEnumerator tempWaitMask()
    {
        yield return new WaitForSeconds(1f);
        SliderMask3.SetActive(false);
    }
    #region 开局引导
    void Func_OpenGuidance(int index) {
        
        // Uses setTalkIndex, which equals index whether the call comes from ButtonTalk or from
        // IntSetTypeTalkFunc right after the reset.
        JudgeCloseGuide(setTalkIndex);
        //顶部指火
        bool setBool=SetGameOpenImageShow(index);
        
        if (setBool == false) {
            SetGameOpenTextShow(index, talkArr_Open);
        }
    }

    void JudgeCloseGuide(int index)
    {
        //底部指火点击
        if (index == 8)
        {
            StartCoroutine("tempWaitMask");
            figerIcon3.SetActive(true);
            SetTempScroll(false);
            EffectToolFuc.effectToolInstance.maskAll.SetActive(false);
            talkButton.SetActive(false);
        }
        if (index == 9) {
            figerIcon3.SetActive(false);
            iconFiger.SetActive(true);
            maskSlider.SetActive(true);
            talkButton.SetActive(true);
        }
        // The talk button hides again and coinBtnObj appears, so advancing from here needs a call
        // other than the talk button.
        if (index == 10)
        {
            maskSlider.SetActive(false);
           
            talkButton.SetActive(false);
            coinBtnObj.SetActive(true);
            maskSlider2.SetActive(true);
        }
        if (index == 11) {
            iconFiger.SetActive(false);
           
            BaijiaBtn.gameObject.SetActive(true);
        }

        //全局关闭
        if (index == 12) //总文字数量-1
        {
            // 12 equals the opening length, so this runs on the same call as OverTalkSet's
            // cleanup, just before it.
            maskTop.SetActive(false);
            maskDown.SetActive(false);
            maskSlider.SetActive(false);
            maskSlider2.SetActive(false);
            DoubleMask.SetActive(false);
            SliderMask3.SetActive(false);
            sliderMaskShop1.SetActive(false);
        }
    }
    /// <summary>
    /// 点击按钮关闭遮罩
    /// </summary>
    /// <param name="tempInt"></param>
    public void SetOpengameOne(int tempInt) {

        // Case 0 advances the current line and saves flag 0; case 1 saves flag 1, clears every
        // opening mask and starts the shop stage.
        switch (tempInt)
        {
            case 0:
                ButtonTalk();
                Game_JsonWrite.gameSaveInstance.game_Status.guidianceBoolArr[0] = true;
                break;
            case 1:
                Game_JsonWrite.gameSaveInstance.game_Status.guidianceBoolArr[1] = true;
                maskSlider2.SetActive(true);
                talkButton.SetActive(true);
                ButtonTalk();
                maskTop.SetActive(false);
                maskDown.SetActive(false);
                maskSlider.SetActive(false);
                maskSlider2.SetActive(false);
                DoubleMask.SetActive(false);
                SliderMask3.SetActive(false);
                sliderMaskShop1.SetActive(false);
                StartOrigenTalk(1);
                break;

            default: break;
        }
    }
    #endregion

    #region 商店引导
    void Func_Shopdance(int index) {

        // Shop steps run before the end check, so index 7, equal to the shop length, still does
        // its cleanup before OverTalkSet closes the dialogue.
        judgeShopGuide(index);
        bool setBool = SetGameOpenImageShow(index);

        if (setBool == false)
        {
            SetGameOpenTextShow(index, talkArr_Shop);
            
        }
    }


    void judgeShopGuide(int index) {
        //按钮
        if (index == 0)
        {
            figerIcon0.SetActive(true);
        }
        if (index == 1) {
            topIconMaskGuide_2_0.SetActive(false);
            topIconMaskGuide_2_1.SetActive(true);
            figerIcon0.SetActive(false);
            figerIcon1.SetActive(true);
        }
        if (index == 3) {
            figerIcon1.SetActive(false);
        }
        //关闭
        if (index == 7)
        {
            topIconMaskGuide_2_0.SetActive(false);
            topIconMaskGuide_2_1.SetActive(false);
            topButtomMaskGuide.SetActive(false);
            SliderMask3.SetActive(false);
            maskDown.SetActive(false);
            DoubleMask.SetActive(false);
            maskSlider2.SetActive(false);
            sliderMaskShop1.SetActive(false);
            // At the end of the shop stage the coin pickup object is activated and OpenDayCard
            // sets novicGuidebool on manage_temp.
            EffectToolFuc.effectToolInstance.flyMoneyObj.SetActive(true);//顺便打开飞钱
            OpenDayCard();
        }
    }
    #endregion

    //海天盛筵引导
    #region 海天
    void Func_haitianNovice(int index)
    {
        // The haitian and travel stages only show portraits and text, with no mask or icon steps.
        Debug.Log("sss");
        //顶部指火
        bool setBool = SetGameOpenImageShow(index);

        if (setBool == false)
        {
            SetGameOpenTextShow(index, talkHaitian);
        }
    }

    #endregion

    #region 旅行引导
    void Func_TravelNovice(int index)
    {
        Debug.Log("sss");
        //顶部指火
        bool setBool = SetGameOpenImageShow(index);

        if (setBool == false)
        {
            SetGameOpenTextShow(index, talkTravelBuild);
        }
    }

    #endregion

    public void OpenDayCard() {
        manage_temp.novicGuidebool = true;
    }
}
