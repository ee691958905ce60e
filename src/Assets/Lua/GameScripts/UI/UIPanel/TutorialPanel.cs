/*
 * Runs a step-by-step tutorial overlay on top of the main game canvas. UpdateData receives the
 * player state, a list of TutorialPanelData steps and a tutorial id; when the id changes it resets
 * per-tutorial state, picks which sub-panels, mask and skip button are visible, and renders the
 * first or resumed step. Each ButtonClicked call advances index, unless needaddself was cleared
 * for one call. It reports the step through JuLiangSDK.gt_new and MainCommand, then runs id- and
 * index-specific setup that highlights a scene object through MaskPanel and animates the finger
 * pointer. It ends by rendering the step with UpdateUI or, past the last step, sending the
 * completion message for that id. showButton offers a two-way branch that jumps index to values
 * parsed from step text, and the skip flow marks tutorials 5 and 6 done, closes the panel and
 * restores the HUD visuals. Start sizes the opening panel and the shop panel to the parent canvas
 * and wires the button listeners.
 */
using DG.Tweening;
using valsano;
using valsano.Core;
using RenreVo.core.AssetManagement;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 新手引导面板：首次进入游戏的玩家会执行
/// </summary>
public class TutorialPanel : MonoBehaviour
{
    #region View
    public Button TalkButton;
    public Image PeopleImage;
    public Button Button1;
    public Button button2;
    public Text TalkText;
    public Image TalkImageWithoutPeople;
    public Text TalkTextWithoutPeople;
    /// <summary>
    /// Portraits indexed by TutorialPanelData.People in UpdateUI, so every People value other than
    /// -1 used by the non-chat tutorials must be a valid index into this array.
    /// </summary>
    public Sprite[] PeopleSprites;
    public FigerIcoveMove FigerIcoveMove1;
    public FigerIcoveMove FigerIcoveMove2;
    public FigerIcoveMove FigerIcoveMove3;
    public FigerIcoveMove FigerIcoveMove4;
    /// <summary>
    /// Pointer that the mask callbacks in ButtonClicked hide, reposition with DOMove and re-show
    /// for each highlighted target; a FigerIcoveMove component is removed and re-added on it each
    /// time.
    /// </summary>
    public RectTransform Figer;
    public RectTransform MaskAllRT;
    public RectTransform TargetImage1RT;
    public RectTransform TargetImage2RT;
    public RectTransform TargetImage3RT;
    public RectTransform TargetImage4RT;
    /// <summary>
    /// 跳过按钮
    /// </summary>
    public Button JumpButton;
  
    /// <summary>
    /// 弹窗面板
    /// </summary>
    public GameObject JumpPanel;
    public Button JumpYesButton;
    public Button JumpNoButton;
    /// <summary>
    /// Width and height of the parent RectTransform in canvas units, read once in Start and used by
    /// the opening panel fit and startAnimation.
    /// </summary>
    float screenWidth;
    float screenHeight;
    /// <summary>
    /// Screen pixels per canvas unit on each axis. Widths measured in canvas units are multiplied
    /// by these before being combined with positions passed to DOMove. For example, Screen.width
    /// 1080 over a parent width of 720 gives 1.5.
    /// </summary>
    float screenWidthm;
    float screenHeightm;
    public GameObject BGPanel;
    public GameObject Panel_1;
    public RectTransform Panel_1RT;
    public ScrollRect Panel_1_ScrollPanel;
    public GridLayoutGroup Panel_1GridLayoutGroup;
    public GameObject InvitePanel;
    public Button InvitePanelButton;
    public MaskPanel MaskPanel;
    /// <summary>
    /// 商城3的面板
    /// </summary>
    public GameObject Shop3Panel;
    public Material maskmaterial;
    /// <summary>
    /// Opening sequence container shown only for tutorial id 0; its first child holds the six
    /// pieces that startAnimation reveals in order.
    /// </summary>
    public GameObject StartPanel;

    /// <summary>
    /// Gets its listener only when startAnimation finishes its last piece, so clicks before that do
    /// nothing.
    /// </summary>
    public Button StartCompletedButton;
    #endregion
    /// <summary>
    /// 当前面板的状态 和索引
    /// </summary>
    int ID = int.MinValue;
    /// <summary>
    /// Position in _tutorialList of the step on screen. ButtonClicked increments it before use, and
    /// changes are copied to _playerInfo.Tutorial_index and sent as
    /// TutorialPanel_SetTutorial_index, so tutorials 5, 6 and 10 can resume from it.
    /// </summary>
    public int index = -1;
    /// <summary>
    /// Set by UpdateData; makeStep, the skip flow and several step cases read it, so they must not
    /// run before the first UpdateData call.
    /// </summary>
    private PlayerInfo _playerInfo;
    /// <summary>
    /// Steps of the current tutorial as handed in by UpdateData; the list reference is replaced on
    /// every UpdateData call, even when the id is unchanged.
    /// </summary>
    private List<TutorialPanelData> _tutorialList = new List<TutorialPanelData>();
    // Start is called before the first frame update
    private void Start()
    {
       
        // Loads the mask material, replaces its shader with the one found by
        // Shader.Find("ks/Mask") and puts it on MaskPanel's Image. The callback may be called
        // before loading is done; that case only logs, and only a finished load without an error
        // assigns anything.
        AssetManagement.LoadAssetAsync("Assets/ks/UI/MaskPanel", (ar) =>
        {
            if (!ar.isDone)
            {
                Debug.Log("正在加载 MaskPanel url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // Get looks up the asset by name inside the loaded result; if it returned
                    // null, the next line would throw inside the callback.
                    var mask = ar.Get<Material>("MaskMaterial");
                    mask.shader = Shader.Find("ks/Mask");
                    MaskPanel.gameObject.GetComponent<Image>().material = mask;
                }
                else
                {
                    Debug.LogError("加载 MaskPanel 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });
        // Measurements come from the parent, not this panel, so this object must sit under a
        // RectTransform parent from the first frame.
        RectTransform rect = this.transform.parent.GetComponent<RectTransform>();
        screenWidth = rect.rect.width;
        screenHeight = rect.rect.height;
        screenWidthm = Screen.width / screenWidth;
        screenHeightm= Screen.height / screenHeight;

        var stp=StartPanel.GetComponent<RectTransform>();
        // Fits a 1080 by 1920 aspect into the parent. The width is matched first, and if that
        // makes it too tall the height is matched instead. Parent 720x1280 gives 720x1280; parent
        // 720x1200 gives a height of 1280, which is too tall, so the result is 675x1200.
        float stpw =1080;
        float stph = 1920;
        stph = stph/stpw*screenWidth;
        stpw =screenWidth;
        if (stph> screenHeight)
        {
            stpw =stpw/stph*screenHeight;
            stph = screenHeight;
        }
        stp.sizeDelta = new Vector2(stpw, stph);


        // Top edge of the bottom button bar converted to pixels. For example, anchoredPosition.y
        // 0, height 200 and screenHeightm 1.5 give 300. GameObject.Find needs that exact path to
        // exist when Start runs.
        RectTransform DownBtnPanel = GameObject.Find("Canvas/DownBtnPanel").GetComponent<RectTransform>();
        float btnh =(DownBtnPanel.anchoredPosition.y + DownBtnPanel.rect.height)*screenHeightm;


        // Shop3Panel keeps its width and takes btnh as its height.
        var rt = Shop3Panel.GetComponent<RectTransform>();

        rt.sizeDelta = new Vector2(rt.sizeDelta.x , btnh);

        //监听按钮
        TalkButton.onClick.AddListener(ButtonClicked);

        // These listeners are added once here; Button1 and button2 get theirs in showButton, and
        // StartCompletedButton at the end of startAnimation.
        InvitePanelButton.onClick.AddListener(InvitePanelButtonClicked);
        JumpButton.onClick.AddListener(JumpButtonClicked);
        JumpYesButton.onClick.AddListener(JumpYesButtonClicked);
        JumpNoButton.onClick.AddListener(JumpNoButtonClicked);

        
      
    }
    /// <summary>
    /// Loads the panel's art from asset bundles and assigns sprites to children picked by position,
    /// so the order of children under this transform and under StartPanel must match the indexes
    /// used here. Each callback ignores calls made before loading is done and logs an error on
    /// failure.
    /// </summary>
    void init()
    {
        AssetManagement.LoadAssetAsync("Assets/ks/UI/MaskPanel", (ar) =>
        {
            if (!ar.isDone)
            {
                Debug.Log("正在加载 MaskPanel url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    var mask = ar.Get<Material>("MaskMaterial");
                    mask.shader = Shader.Find("ks/Mask");
                    MaskPanel.gameObject.GetComponent<Image>().material = mask;
                }
                else
                {
                    Debug.LogError("加载 MaskPanel 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });
        // Fills the background Image on child 0 and the Image on child 2 with sprites named "bg"
        // and "shouji".
        AssetManagement.LoadAssetAsync("Assets/ks/Resources/Texture/引导过场", (ar) =>
       {
           if (!ar.isDone)
           {
               Debug.Log("正在加载 引导过场 url=" + ar.URL);
           }
           if (ar.isDone)
           {
               if (string.IsNullOrEmpty(ar.Error))
               {
                   var bg = ar.Get<Sprite>("bg");
                   transform.GetChild(0).GetComponent<Image>().sprite = bg;
                   var phone = ar.Get<Sprite>("shouji");
                   transform.GetChild(2).GetComponent<Image>().sprite = phone;
                   // Deactivating the panel and reactivating it through
                   // Main.Instance.NextFrameRunAction makes it pass through OnDisable and OnEnable
                   // one frame after the new sprites are set.
                   gameObject.SetActive(false);
                   Main.Instance.NextFrameRunAction(() =>
                   {
                       gameObject.SetActive(true);
                   });

               }
               else
               {
                   Debug.LogError("加载 引导过场 失败：" + ar.Error + " url: " + ar.URL);
               }
           }
       });
        // Sets the sprite named "finger" on the third child of the sixteenth child of this panel.
        AssetManagement.LoadAssetAsync("Assets/ks/Resources/Texture/Tutorial/TalkImage", (ar) =>
        {
            if (!ar.isDone)
            {
                Debug.Log("正在加载 引导过场 url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    var q = ar.Get<Sprite>("finger");
                    transform.GetChild(15).GetChild(2).GetComponent<Image>().sprite = q;
                }
                else
                {
                    Debug.LogError("加载 引导过场 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });

        // Gives Shop3Panel the sprite named "xia".
        AssetManagement.LoadAssetAsync("Assets/Image_Luo", (ar) =>
        {
            if (!ar.isDone)
            {
                Debug.Log("正在加载 xia url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    Shop3Panel.GetComponent<Image>().sprite = ar.Get<Sprite>("xia");

                }
                else
                {
                    Debug.LogError("加载 xia 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });
        // The six sprites go to StartPanel's first child's children in the same order that
        // startAnimation reveals them: "1" to "4" for children 0 to 3, "x" for child 4 and "继续"
        // for child 5.
        AssetManagement.LoadAssetAsync("Assets/ks/Resources/Texture/引导过场/开场", (ar) =>
        {
            if (!ar.isDone)
            {
                Debug.Log("正在加载 开场 url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    StartPanel.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = ar.Get<Sprite>("1");
                    StartPanel.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = ar.Get<Sprite>("2");
                    StartPanel.transform.GetChild(0).GetChild(2).GetComponent<Image>().sprite = ar.Get<Sprite>("3");
                    StartPanel.transform.GetChild(0).GetChild(3).GetComponent<Image>().sprite = ar.Get<Sprite>("4");
                    StartPanel.transform.GetChild(0).GetChild(4).GetComponent<Image>().sprite = ar.Get<Sprite>("x");
                    StartPanel.transform.GetChild(0).GetChild(5).GetComponent<Image>().sprite = ar.Get<Sprite>("继续");
                }
                else
                {
                    Debug.LogError("加载 开场 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });
    }
    /// <summary>
    /// 是否是简单的教程
    /// </summary>
    public bool isSimpleTutorial = false;
   
    /// <summary>
    /// Turns a position inside the current tutorial into one running step number for
    /// JuLiangSDK.gt_new. It adds _index + 1 to a base offset chosen from the first unfinished
    /// tutorial flag. The base checks the index field, while the added part uses the parameter.
    /// </summary>
    int makeStep(int _index)
    {
        // The base stays 0 when isSimpleTutorial is set, when tutorial 1 is unfinished, or when
        // every flag checked below is finished.
        int step = 0;
        if (!isSimpleTutorial)
        {
            // Example: tutorial 1 done, tutorial 5 not done, index 3. No listed index matches, so
            // the base is 2 and makeStep(3) returns 2 + 3 + 1 = 6. With index 4 the base is 1
            // instead, so makeStep(4) returns 6 as well.
            if (!_playerInfo.Tutorial_1_IsCompleted)
            {
                step = 0;
            }
            else if (!_playerInfo.Tutorial_5_IsCompleted && index == 4)
            {
                step = 1;
            }
            else if (!_playerInfo.Tutorial_5_IsCompleted && index == 5)
            {
                step = 1;
            }
            else if (!_playerInfo.Tutorial_5_IsCompleted && index == 6)
            {
                step = 1;
            }
            else if (!_playerInfo.Tutorial_5_IsCompleted && index == 8)
            {
                step = 0;
            }
            else if (!_playerInfo.Tutorial_5_IsCompleted && index == 9)
            {
                step = 0;
            }
            else if (!_playerInfo.Tutorial_5_IsCompleted && index == 10)
            {
                step = 0;
            }
            else if (!_playerInfo.Tutorial_5_IsCompleted && index > 10)//新手引导阶段购买的话暂时卡在这里
            {
                step = 0;
            }
            else if (!_playerInfo.Tutorial_5_IsCompleted)
            {
                step = 2;
            }
            else if (!_playerInfo.Tutorial_6_IsCompleted)
            {
                step = 22;
            }
            else if (!_playerInfo.Tutorial_8_IsCompleted)
            {
                step = 48;
            }
            else if (!_playerInfo.Tutorial_9_IsCompleted)
            {
                step = 53;
            }
            else if (!_playerInfo.Tutorial_2_IsCompleted)
            {
                step = 32;
            }
            else if (!_playerInfo.Tutorial_3_IsCompleted)
            {
                step = 41;
            }
        }
        // _index + 1 makes position 0 count as step 1 of its block; with base 22 for tutorial 6,
        // makeStep(0) returns 23.
        step += _index + 1;
        Debug.Log("id = " + ID + " step=" + step + " index = " + index);
        return step;
    }
    /// <summary>
    /// Shows a two-choice branch for the step after the current one. That step's Text must look
    /// like "A|B-5|7": labels before the dash and target indexes after it. Text without a dash, or
    /// without two '|' parts on each side, throws, and so does a non-numeric target index when a
    /// button is clicked.
    /// </summary>
    void showButton()
    {
        TalkButton.gameObject.SetActive(false);
        Button1.gameObject.SetActive(true);
        button2.gameObject.SetActive(true);
        // Reads index + 1 without a range check, so a branch step must never be the last entry in
        // the list.
        TutorialPanelData data = _tutorialList[index + 1];
        var parts = data.Text.Split('-');
        var names = parts[0].Split('|');
        var indexs = parts[1].Split('|');
        Button1.GetComponentInChildren<Text>().text = names[0];
        button2.GetComponentInChildren<Text>().text = names[1];
        // Clearing first keeps listeners from piling up when the same buttons are shown again on a
        // later branch.
        Button1.onClick.RemoveAllListeners();
        button2.onClick.RemoveAllListeners();
        // Example with "Yes|No-5|7": clicking the first button sets index to 5, reports
        // makeStep(5), saves and sends 5, swaps the choice buttons back to TalkButton, and renders
        // step 5 through ButtonClicked.
        Button1.onClick.AddListener(() =>
        {
            index = int.Parse(indexs[0]);
            JuLiangSDK.gt_new(0, makeStep(index));
            _playerInfo.Tutorial_index = index;
            MainCommand.Send("TutorialPanel_SetTutorial_index", index);
            // Cleared so the ButtonClicked call below renders the chosen index instead of
            // incrementing past it; ButtonClicked sets it back to true.
            needaddself = false;
            button2.gameObject.SetActive(false);
            Button1.gameObject.SetActive(false);
            TalkButton.gameObject.SetActive(true);
            ButtonClicked();
        });
        button2.onClick.AddListener(() =>
        {
            index = int.Parse(indexs[1]);
            JuLiangSDK.gt_new(0, makeStep(index));
            _playerInfo.Tutorial_index = index;
            MainCommand.Send("TutorialPanel_SetTutorial_index", index);
            needaddself = false;
            button2.gameObject.SetActive(false);
            Button1.gameObject.SetActive(false);
            TalkButton.gameObject.SetActive(true);
            ButtonClicked();
        });
    }
    /// <summary>
    /// One-time guard for the highlight at id 5 index 16 and at id 6 index 5 or 6; UpdateData
    /// clears it whenever the tutorial id changes.
    /// </summary>
    bool isbaijiashowd = false;
    /// <summary>
    /// 按钮点击事件
    /// </summary>
    public void ButtonClicked()
    {
        // needaddself is a one-shot skip. When false, this call renders the current index
        // unchanged and re-arms the increment for the next click.
        if (needaddself)
        {
            index++;
            // Reporting and saving only happen while the new index is inside the list; an index at
            // or past Count falls through to the completion branch at the end.
            if (index < _tutorialList.Count)
            {
                JuLiangSDK.gt_new(0, makeStep(index));
                _playerInfo.Tutorial_index = index;
                MainCommand.Send("TutorialPanel_SetTutorial_index", index);
            }
        }
        else
        {
            needaddself = true;
        }
        Debug.Log("新手教程：index=" + index + " id = " + ID);
        // Each case below that highlights something assigns the target it looks up by path; cases
        // that need no highlight leave it null.
        RectTransform targetRT = null;
        // Hidden on every click; only the mask callbacks below show it again, after it has been
        // moved into place.
        Figer.gameObject.SetActive(false);

        // Steps of tutorial 5, keyed by index; indexes without a case only get the text rendered
        // by UpdateUI.
        if (ID == 5)
        {
            switch (index)
            {
                case 2:
                    showButton();
                    break;
                // UpdateUI runs this after rendering step 4, setting index to 5 and clearing
                // itself. The next click then increments 5 to 6, so in order the player goes 4,
                // then 6, and step 5 is only reached through a showButton choice.
                case 4:
                    updataUIComplete = () =>
                    {
                        index = 5;
                        updataUIComplete = null;
                    };

                    break;
                case 6:
                    showButton();
                    break;
                // Same pattern as index 4: after step 8 renders, index becomes 9, so the next
                // click lands on 10.
                case 8:
                    updataUIComplete = () =>
                    {
                        index = 9;
                        updataUIComplete = null;
                    };
                    break;
                // Locks scrolling on the item list and points at the first item's unlock button,
                // making the player tap it rather than the talk button.
                case 10:
                    TalkButton.gameObject.SetActive(false);
                    // GameObject.Find returns null when the path is missing or inactive, so these
                    // paths must exist and be active at this step or GetComponent throws.
                    var srt = GameObject.Find("Canvas/MiddlePanel/ItemPanelBG").GetComponent<ScrollRect>();
                    srt.enabled = false;
                    TalkButton.gameObject.SetActive(false);
                    MaskPanel.ResetMash();
                    targetRT = GameObject.Find("Canvas/MiddlePanel/ItemPanelBG/ItemPanel/item1/UnLockImgBG/UnLockBtn").GetComponent<RectTransform>();
                    // Mask setup for a clickable target: once MaskPanel reports the target's
                    // center, the target is made the raycast rect and the finger is placed,
                    // tweened and animated.
                    MaskPanel.InitMaskPanel(targetRT, (center) =>
                    {
                        MaskPanel.RaycastRectTransform = targetRT;

                        // Any existing FigerIcoveMove on the pointer is removed at once with
                        // DestroyImmediate before the tweens, and a new one is added after the 0.5
                        // s move finishes.
                        var f = Figer.gameObject.GetComponent<FigerIcoveMove>();
                        if (f != null)
                        {
                            GameObject.DestroyImmediate(f);
                        }
                        (Figer.DOMove(new Vector3(center.x - (targetRT.rect.width / 2) * screenWidthm, 0, 0), 0)).onComplete = () =>
                        {
                            // Example: center.x 540, target width 200 and screenWidthm 1.5 give x
                            // = 540 − 100 × 1.5 = 390. The zero-length tween snaps the finger
                            // there at y 0, and it then slides to y = center.y over 0.5 s.
                            Figer.gameObject.SetActive(true);
                            Vector3 vector3 = new Vector3(center.x - (targetRT.rect.width / 2) * screenWidthm, center.y, center.z);
                            (Figer.DOMove(vector3, 0.5f)).onComplete = () =>
                            {
                                var FigerIcoveMove = Figer.gameObject.AddComponent<FigerIcoveMove>();
                            };
                        };
                    }, -1);
                    break;
                // Informational highlights like this hide the talk button until MaskPanel calls
                // back, so the player cannot skip ahead before the target is shown.
                case 11:
                    TalkButton.gameObject.SetActive(false);

                    MaskPanel.ResetMash();
                    targetRT = GameObject.Find("Canvas/MiddlePanel/ItemPanelBG/ItemPanel/item1/SpeedImgBG").GetComponent<RectTransform>();
                    MaskPanel.InitMaskPanel(targetRT, (center) =>
                    {
                        TalkButton.gameObject.SetActive(true);
                    }, -1);
                    break;
                // Points at the first item's level-up button, with the finger offset by the full
                // target width instead of half.
                case 12:
                    TalkButton.gameObject.SetActive(false);

                    MaskPanel.ResetMash();
                    targetRT = GameObject.Find("Canvas/MiddlePanel/ItemPanelBG/ItemPanel/item1/ItemLevelUpBtn").GetComponent<RectTransform>();
                    MaskPanel.InitMaskPanel(targetRT, (center) =>
                    {
                        MaskPanel.RaycastRectTransform = targetRT;

                        var f = Figer.gameObject.GetComponent<FigerIcoveMove>();
                        if (f != null)
                        {
                            GameObject.DestroyImmediate(f);
                        }
                        (Figer.DOMove(new Vector3(center.x - (targetRT.rect.width) * screenWidthm, 0, 0), 0)).onComplete = () =>
                        {
                            Figer.gameObject.SetActive(true);
                            Vector3 vector3 = new Vector3(center.x - (targetRT.rect.width) * screenWidthm, center.y, center.z);
                            (Figer.DOMove(vector3, 0.5f)).onComplete = () =>
                            {
                                var FigerIcoveMove = Figer.gameObject.AddComponent<FigerIcoveMove>();
                            };
                        };
                    }, -1);
                    // If shop 1 is already at level 5 or higher, this step is skipped by clicking
                    // again at once. The return keeps this call from rendering step 12 after the
                    // nested call has moved on. CurrentShopDataDic must contain key 1 or the
                    // lookup throws.
                    if (_playerInfo.CurrentShopDataDic[1].Level >= 5)
                    {
                        ButtonClicked();
                        return;
                    }
                    break;
                case 13:
                    TalkButton.gameObject.SetActive(false);

                    MaskPanel.ResetMash();
                    targetRT = GameObject.Find("Canvas/MiddlePanel/ItemPanelBG/ItemPanel/item2/UnLockImgBG/UnLockBtn").GetComponent<RectTransform>();
                    MaskPanel.InitMaskPanel(targetRT, (center) =>
                    {
                        MaskPanel.RaycastRectTransform = targetRT;

                        var f = Figer.gameObject.GetComponent<FigerIcoveMove>();
                        if (f != null)
                        {
                            GameObject.DestroyImmediate(f);
                        }
                        (Figer.DOMove(new Vector3(center.x - (targetRT.rect.width / 2) * screenWidthm, 0, 0), 0)).onComplete = () =>
                        {
                            Figer.gameObject.SetActive(true);
                            Vector3 vector3 = new Vector3(center.x - (targetRT.rect.width / 2) * screenWidthm, center.y, center.z);
                            (Figer.DOMove(vector3, 0.5f)).onComplete = () =>
                            {
                                var FigerIcoveMove = Figer.gameObject.AddComponent<FigerIcoveMove>();
                            };
                        };
                    }, -1);

                    break;
                case 14:
                    TalkButton.gameObject.SetActive(false);

                    MaskPanel.ResetMash();
                    targetRT = GameObject.Find("Canvas/TopPanel/CoinImgBG").GetComponent<RectTransform>();
                    MaskPanel.InitMaskPanel(targetRT, (center) =>
                    {
                        TalkButton.gameObject.SetActive(true);
                    }, -1);

                    break;
                // The isbaijiashowd guard means a second visit to index 16 within the same
                // tutorial only renders the text and keeps the talk button as it was.
                case 16:
                    if (isbaijiashowd)
                    {
                        break;
                    }
                    TalkButton.gameObject.SetActive(false);

                    MaskPanel.ResetMash();
                    targetRT = GameObject.Find("Canvas/TopPanel/BaijiaImg").GetComponent<RectTransform>();
                    MaskPanel.InitMaskPanel(targetRT, (center) =>
                    {
                        TalkButton.gameObject.SetActive(true);

                    }, -1);
                    isbaijiashowd = true;
                    break;
                // The last argument here is the same quarter-width pixel offset used for the
                // finger, where every other highlight passes -1.
                case 20:
                    TalkButton.gameObject.SetActive(false);

                    MaskPanel.ResetMash();
                    targetRT = GameObject.Find("Canvas/MiddlePanel/ItemPanelBG/ItemPanel/item1").GetComponent<RectTransform>();
                    // Example: item width 400 and screenWidthm 1.5 give an offset of 150 pixels
                    // left of center for the finger.
                    MaskPanel.InitMaskPanel(targetRT, (center) =>
                    {
                        MaskPanel.RaycastRectTransform = targetRT;

                        var f = Figer.gameObject.GetComponent<FigerIcoveMove>();
                        if (f != null)
                        {
                            GameObject.DestroyImmediate(f);
                        }
                        (Figer.DOMove(new Vector3(center.x - (targetRT.rect.width / 4) * screenWidthm, 0, 0), 0)).onComplete = () =>
                        {
                            Figer.gameObject.SetActive(true);
                            Vector3 vector3 = new Vector3(center.x - (targetRT.rect.width / 4) * screenWidthm, center.y, center.z);
                            (Figer.DOMove(vector3, 0.5f)).onComplete = () =>
                            {
                                var FigerIcoveMove = Figer.gameObject.AddComponent<FigerIcoveMove>();
                            };
                        };
                    }, targetRT.rect.width/ 4* screenWidthm);
                    break;
                // Last guided action of this tutorial: the mask is cleared and the talk button
                // comes back for the closing lines.
                case 21:
                    TalkButton.gameObject.SetActive(true);

                    MaskPanel.ResetMash();
                    break;

            }
        }

        // Steps of tutorial 6. Several targets had their Image and Text components turned off by
        // hide() in UpdateData, so each case turns on the ones it needs before highlighting.
        if (ID == 6)
        {
            switch (index)
            {
                // Hides the shop panel and turns on the double-open button's visuals before
                // pointing the finger at it.
                case 4:
                    TalkButton.gameObject.SetActive(false);
                    Shop3Panel.SetActive(false);
                    MaskPanel.gameObject.SetActive(true);
                    targetRT = GameObject.Find("Canvas/DownBtnPanel/DoubleOpenButton").GetComponent<RectTransform>();
                    // Turned on here because hide() in UpdateData disabled every Image and Text
                    // under DownBtnPanel.
                    targetRT.GetComponent<Image>().enabled = true;
                    targetRT.transform.GetChild(0).GetComponent<Text>().enabled = true;
                    MaskPanel.InitMaskPanel(targetRT, (center) =>
                    {
                        MaskPanel.RaycastRectTransform = targetRT;
                        var f = Figer.gameObject.GetComponent<FigerIcoveMove>();
                        if (f != null)
                        {
                            GameObject.DestroyImmediate(f);
                        }
                        (Figer.DOMove(new Vector3(center.x - (targetRT.rect.width) * screenWidthm, 0, 0), 0)).onComplete = () =>
                        {
                            Figer.gameObject.SetActive(true);
                            Vector3 vector3 = new Vector3(center.x - (targetRT.rect.width) * screenWidthm, center.y, center.z);
                            (Figer.DOMove(vector3, 0.5f)).onComplete = () =>
                            {
                                var FigerIcoveMove = Figer.gameObject.AddComponent<FigerIcoveMove>();
                            };
                        };
                    }, -1);
                    break;
                // Index 5 and index 6 share this setup, and the guard makes it run once: the
                // invest button becomes visible and the mask is set up with no target.
                case 5:
                case 6:
                    if (isbaijiashowd)
                    {
                        break;
                    }
                    isbaijiashowd = true;
                    targetRT = GameObject.Find("Canvas/DownBtnPanel/InvestBtn").GetComponent<RectTransform>();
                    targetRT.GetComponent<Image>().enabled = true;
                    targetRT.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    MaskPanel.gameObject.SetActive(true);

                    MaskPanel.ResetMash();
                    MaskPanel.InitMaskPanel(null, null, -1);
                    break;
                // Highlights the invest button as a clickable target and hides the talk button, so
                // the player must press the highlighted button.
                case 7:
                    Shop3Panel.SetActive(false);
                    MaskPanel.gameObject.SetActive(true);
                    MaskPanel.ResetMash();
                    targetRT = GameObject.Find("Canvas/DownBtnPanel/InvestBtn").GetComponent<RectTransform>();
                    targetRT.GetComponent<Image>().enabled = true;
                    targetRT.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    MaskPanel.InitMaskPanel(targetRT, (center) =>
                    {
                        MaskPanel.RaycastRectTransform = targetRT;
                        var f = Figer.gameObject.GetComponent<FigerIcoveMove>();
                        if (f != null)
                        {
                            GameObject.DestroyImmediate(f);
                        }
                        (Figer.DOMove(new Vector3(center.x - (targetRT.rect.width) * screenWidthm, 0, 0), 0)).onComplete = () =>
                        {
                            Figer.gameObject.SetActive(true);
                            Vector3 vector3 = new Vector3(center.x - (targetRT.rect.width) * screenWidthm, center.y, center.z);
                            (Figer.DOMove(vector3, 0.5f)).onComplete = () =>
                            {
                                var FigerIcoveMove = Figer.gameObject.AddComponent<FigerIcoveMove>();
                            };
                        };
                    }, -1);
                    TalkButton.gameObject.SetActive(false);
                    break;
                // The mask is set up with no target or callback and the last argument -1, as for
                // index 5 and 6.
                case 8:
                    MaskPanel.gameObject.SetActive(true);
                    MaskPanel.ResetMash();
                    MaskPanel.InitMaskPanel(null, null, -1);
                    break;
                // The item list is scrolled to the top before the first item's level-up button is
                // looked up.
                case 9:
                    TalkButton.gameObject.SetActive(false);
                    targetRT = GameObject.Find("Canvas/DownBtnPanel/InvestBtn").GetComponent<RectTransform>();
                    targetRT.GetComponent<Image>().enabled = true;
                    targetRT.transform.GetChild(0).GetComponent<Image>().enabled = true;
                    MaskPanel.gameObject.SetActive(true);
                    GameObject.Find("Canvas/MiddlePanel/ItemPanelBG").GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
                    MaskPanel.ResetMash();
                    // The lookup and mask setup run one frame later through
                    // Main.Instance.NextFrameRunAction, after the scroll change above. targetRT is
                    // reassigned inside the deferred action.
                    Main.Instance.NextFrameRunAction(() =>
                    {
                        targetRT = GameObject.Find("Canvas/MiddlePanel/ItemPanelBG/ItemPanel/item1/ItemLevelUpBtn").GetComponent<RectTransform>();
                        MaskPanel.InitMaskPanel(targetRT, (center) =>
                        {
                            MaskPanel.RaycastRectTransform = targetRT;
                            TalkButton.gameObject.SetActive(true);

                            var f = Figer.gameObject.GetComponent<FigerIcoveMove>();
                            if (f != null)
                            {
                                GameObject.DestroyImmediate(f);
                            }
                            (Figer.DOMove(new Vector3(center.x - (targetRT.rect.width) * screenWidthm, 0, 0), 0)).onComplete = () =>
                            {
                                Figer.gameObject.SetActive(true);
                                Vector3 vector3 = new Vector3(center.x - (targetRT.rect.width) * screenWidthm, center.y, center.z);
                                (Figer.DOMove(vector3, 0.5f)).onComplete = () =>
                                {
                                    var FigerIcoveMove = Figer.gameObject.AddComponent<FigerIcoveMove>();
                                };
                            };
                        }, -1);
                    });

                    break;
            }
        }
        // For tutorial 8 the SUPPanel clone must exist under Canvas on every click, because it is
        // looked up before the index is checked.
        if (ID == 8)
        {
            RectTransform rt = GameObject.Find("Canvas/SUPPanel(Clone)").GetComponent<RectTransform>();
            var c = rt.GetComponent<SUPPanel>();
            switch (index)
            {
                // Highlights the HeiKaButton of the SUPPanel, and the talk button returns once
                // MaskPanel calls back.
                case 3:

                    TalkButton.gameObject.SetActive(false);
                    MaskPanel.ResetMash();
                    MaskPanel.InitMaskPanel(c.HeiKaButton.GetComponent<RectTransform>(), (center) =>
                    {
                        TalkButton.gameObject.SetActive(true);

                    }, -1);
                    break;
            }
        }
        // Steps of tutorial 10 repeat tutorial 5's indexes 10 to 14, 20 and 21 as indexes 5 to 10,
        // but without the coin highlight. The item list scroll is turned off on every click of
        // this tutorial.
        if (ID == 10)
        {
            GameObject.Find("Canvas/MiddlePanel/ItemPanelBG").GetComponent<ScrollRect>().enabled = false;
      
            switch (index)
            {
                // Same unlock-button highlight as tutorial 5 index 10, with the finger half the
                // target width left of center.
                case 5:

                  
                    TalkButton.gameObject.SetActive(false);

                    MaskPanel.ResetMash();
                    targetRT = GameObject.Find("Canvas/MiddlePanel/ItemPanelBG/ItemPanel/item1/UnLockImgBG/UnLockBtn").GetComponent<RectTransform>();
                    MaskPanel.InitMaskPanel(targetRT, (center) =>
                    {
                        MaskPanel.RaycastRectTransform = targetRT;

                        var f = Figer.gameObject.GetComponent<FigerIcoveMove>();
                        if (f != null)
                        {
                            GameObject.DestroyImmediate(f);
                        }
                        (Figer.DOMove(new Vector3(center.x - (targetRT.rect.width / 2) * screenWidthm, 0, 0), 0)).onComplete = () =>
                        {
                            Figer.gameObject.SetActive(true);
                            Vector3 vector3 = new Vector3(center.x - (targetRT.rect.width / 2) * screenWidthm, center.y, center.z);
                            (Figer.DOMove(vector3, 0.5f)).onComplete = () =>
                            {
                                var FigerIcoveMove = Figer.gameObject.AddComponent<FigerIcoveMove>();
                            };
                        };
                    }, -1);
                    break;
                // Informational highlight on the first item's speed area; the talk button returns
                // after the mask callback.
                case 6:
                    TalkButton.gameObject.SetActive(false);

                    MaskPanel.ResetMash();
                    targetRT = GameObject.Find("Canvas/MiddlePanel/ItemPanelBG/ItemPanel/item1/SpeedImgBG").GetComponent<RectTransform>();
                    MaskPanel.InitMaskPanel(targetRT, (center) =>
                    {
                        TalkButton.gameObject.SetActive(true);
                    }, -1);
                    break;
                // Level-up highlight. As in tutorial 5, a shop 1 level of 5 or more skips straight
                // to the next step through a nested click and returns.
                case 7:
                    TalkButton.gameObject.SetActive(false);

                    MaskPanel.ResetMash();
                    targetRT = GameObject.Find("Canvas/MiddlePanel/ItemPanelBG/ItemPanel/item1/ItemLevelUpBtn").GetComponent<RectTransform>();
                    MaskPanel.InitMaskPanel(targetRT, (center) =>
                    {
                        MaskPanel.RaycastRectTransform = targetRT;

                        var f = Figer.gameObject.GetComponent<FigerIcoveMove>();
                        if (f != null)
                        {
                            GameObject.DestroyImmediate(f);
                        }
                        (Figer.DOMove(new Vector3(center.x - (targetRT.rect.width) * screenWidthm, 0, 0), 0)).onComplete = () =>
                        {
                            Figer.gameObject.SetActive(true);
                            Vector3 vector3 = new Vector3(center.x - (targetRT.rect.width) * screenWidthm, center.y, center.z);
                            (Figer.DOMove(vector3, 0.5f)).onComplete = () =>
                            {
                                var FigerIcoveMove = Figer.gameObject.AddComponent<FigerIcoveMove>();
                            };
                        };
                    }, -1);
                    // CurrentShopDataDic must contain key 1 here or the lookup throws.
                    if (_playerInfo.CurrentShopDataDic[1].Level >= 5)
                    {
                        ButtonClicked();
                        return;
                    }
                    break;
                // Unlock highlight on the second item, which the player has to tap to continue.
                case 8:
                    TalkButton.gameObject.SetActive(false);

                    MaskPanel.ResetMash();
                    targetRT = GameObject.Find("Canvas/MiddlePanel/ItemPanelBG/ItemPanel/item2/UnLockImgBG/UnLockBtn").GetComponent<RectTransform>();
                    MaskPanel.InitMaskPanel(targetRT, (center) =>
                    {
                        MaskPanel.RaycastRectTransform = targetRT;

                        var f = Figer.gameObject.GetComponent<FigerIcoveMove>();
                        if (f != null)
                        {
                            GameObject.DestroyImmediate(f);
                        }
                        (Figer.DOMove(new Vector3(center.x - (targetRT.rect.width / 2) * screenWidthm, 0, 0), 0)).onComplete = () =>
                        {
                            Figer.gameObject.SetActive(true);
                            Vector3 vector3 = new Vector3(center.x - (targetRT.rect.width / 2) * screenWidthm, center.y, center.z);
                            (Figer.DOMove(vector3, 0.5f)).onComplete = () =>
                            {
                                var FigerIcoveMove = Figer.gameObject.AddComponent<FigerIcoveMove>();
                            };
                        };
                    }, -1);

                    break;
                // Highlights the whole first item, passing the same quarter-width pixel offset to
                // MaskPanel that places the finger.
                case 9:
                    TalkButton.gameObject.SetActive(false);

                    MaskPanel.ResetMash();
                    targetRT = GameObject.Find("Canvas/MiddlePanel/ItemPanelBG/ItemPanel/item1").GetComponent<RectTransform>();
                    MaskPanel.InitMaskPanel(targetRT, (center) =>
                    {
                        MaskPanel.RaycastRectTransform = targetRT;

                        var f = Figer.gameObject.GetComponent<FigerIcoveMove>();
                        if (f != null)
                        {
                            GameObject.DestroyImmediate(f);
                        }
                        (Figer.DOMove(new Vector3(center.x - (targetRT.rect.width / 4) * screenWidthm, 0, 0), 0)).onComplete = () =>
                        {
                            Figer.gameObject.SetActive(true);
                            Vector3 vector3 = new Vector3(center.x - (targetRT.rect.width / 4) * screenWidthm, center.y, center.z);
                            (Figer.DOMove(vector3, 0.5f)).onComplete = () =>
                            {
                                var FigerIcoveMove = Figer.gameObject.AddComponent<FigerIcoveMove>();
                            };
                        };
                    }, (targetRT.rect.width / 4) * screenWidthm);
                    break;
                // Clears the mask and brings back the talk button for the closing text.
                case 10:
                    TalkButton.gameObject.SetActive(true);

                    MaskPanel.ResetMash();
                    break;

            }
           
        }

        // Renders the next step if one is left. Past the end, the branch below runs once per
        // tutorial, because TalkButton is disabled there and stops further clicks. An empty list
        // renders nothing and completes nothing.
        if (index < _tutorialList.Count)
        {   //是否还有剩余的教程步骤
            UpdateUI();
        }
        else
        {
            if (_tutorialList.Count != 0)
            {   //结束、
                // Disabling the Button component stops its onClick, so this completion block is
                // not reached again through TalkButton.
                TalkButton.enabled = false;
                switch (ID)
                {
                    // Tutorial 1 only sends its completion flag and does not send a close message
                    // here.
                    case 1:
                        MainCommand.Send("TutorialPanel_SetTutorial_1_Completed");
                        break;
                    case 2:
                        MainCommand.Send("TutorialPanel_SetTutorial_2_Completed");
                        MainCommand.Send("TutorialPanel_Close");
                        break;
                    case 3:
                        MainCommand.Send("TutorialPanel_SetTutorial_3_Completed");
                        MainCommand.Send("TutorialPanel_Close");
                        break;
                    // Ends tutorial 5: restores item list scrolling and the shop panel, hides the
                    // dialog, mask and talk button, and shows the buy-times button.
                    case 5:
                        MainCommand.Send("TutorialPanel_SetTutorial_5_Completed");
                        ScrollRect rr = GameObject.Find("Canvas/MiddlePanel/ItemPanelBG").GetComponent<ScrollRect>();
                        rr.enabled = true;
                        Shop3Panel.SetActive(true);
                        PeopleImage.transform.parent.gameObject.SetActive(false);
                        MaskPanel.gameObject.SetActive(false);
                        TalkButton.gameObject.SetActive(false);
                        var buy = GameObject.Find("Canvas/MiddleTopLine/TopBtnPanel/BuyTimesBtn");
                        buy.GetComponent<Image>().enabled = true;
                        buy.transform.GetChild(0).GetComponent<Image>().enabled = true;

                        // The saved index goes back to 0, and tutorial 6 reads Tutorial_index when
                        // it starts, so it begins at its first step.
                        index = 0;
                        MainCommand.Send("TutorialPanel_SetTutorial_index", 0);
                        break;
                    // Ends tutorial 6: closes the panel and turns the HUD images and texts that
                    // hide() disabled back on through open().
                    case 6:
                        MainCommand.Send("TutorialPanel_SetTutorial_6_Completed");
                        MainCommand.Send("TutorialPanel_Close");
                        open(GameObject.Find("Canvas/DownBtnPanel").transform);
                        open(GameObject.Find("Canvas/MiddleTopLine/TopBtnPanel").transform);
                        ScrollRect rect = GameObject.Find("Canvas/MiddlePanel/ItemPanelBG").GetComponent<ScrollRect>();

                        Transform itemPanelTransform = rect.transform.GetChild(0);
                        // Items from child 3 on get their unlock buttons back; children 0 to 2 are
                        // left as they are.
                        for (int i = 3; i < itemPanelTransform.childCount; i++)
                        {
                            Transform item = itemPanelTransform.GetChild(i);
                            item.Find("UnLockImgBG/UnLockBtn").gameObject.SetActive(true);
                        }

                        GameObject.Find("Canvas/MiddleTopLine/TopBtnPanel/DakaBtn").transform.GetChild(0).GetComponent<Image>().enabled = true;
                        break;
                    // Ends tutorial 8: puts the SUPPanel back to zero offsets, which undoes the
                    // upward slide tweened in UpdateData, and sets LineRT's width to 0.
                    case 8:
                        RectTransform rt = GameObject.Find("Canvas/SUPPanel(Clone)").GetComponent<RectTransform>();
                        //不管怎么做引导首先设置属性为全屏
                        rt.offsetMax = Vector2.zero;
                        rt.offsetMin = Vector2.zero;

                        var c = rt.GetComponent<SUPPanel>();

                        var objectTF = c.LookVideoButton.transform;
                        c.LineRT.sizeDelta = new Vector2(0,c.LineRT.sizeDelta.y);
                        MainCommand.Send("TutorialPanel_SetTutorial_8_Completed");
                        MainCommand.Send("TutorialPanel_Close");
                        break;
                    // Ends tutorial 9 and destroys every child of TipsCanvas; the children are
                    // collected first and destroyed from the list.
                    case 9:
                        MainCommand.Send("TutorialPanel_SetTutorial_9_Completed");
                        MainCommand.Send("TutorialPanel_Close");
                        Transform TipsCanvas = GameObject.Find("TipsCanvas").transform;
                        List<GameObject> objs = new List<GameObject>();
                        for (int i = 0; i < TipsCanvas.childCount; i++)
                        {
                            objs.Add(TipsCanvas.GetChild(i).gameObject);
                        }

                        objs.ForEach(o =>
                        {
                            GameObject.Destroy(o);
                        });
                      
                        break;
                    // Tutorial 10 sends the same completion message as tutorial 6 and turns the
                    // item list scroll back on.
                    case 10:

                        MainCommand.Send("TutorialPanel_SetTutorial_6_Completed");
                        MainCommand.Send("TutorialPanel_Close");
                        GameObject.Find("Canvas/MiddlePanel/ItemPanelBG").GetComponent<ScrollRect>().enabled = true;

                        break;
                }
            }
        }
    }

    /// <summary>
    /// The invite panel's button finishes tutorial 4 with a single message; no index is tracked for
    /// that tutorial.
    /// </summary>
    public void InvitePanelButtonClicked()
    {
        MainCommand.Send("TutorialPanel_SetTutorial_4_Completed");
    }

    /// <summary>
    /// Only opens the confirm popup; skipping happens in JumpYesButtonClicked.
    /// </summary>
    public void JumpButtonClicked()
    {
        JumpPanel.SetActive(true);
    }

    /// <summary>
    /// Confirms skipping. It reports the current step with a first argument of 1 instead of 0,
    /// marks tutorials 5 and 6 done, hides everything on this panel and closes it.
    /// </summary>
    public void JumpYesButtonClicked()
    {
        JuLiangSDK.gt_new(1, makeStep(index));
        // The tutorial 5 flag is set directly on _playerInfo, while tutorial 6 is finished through
        // a MainCommand message.
        if (!_playerInfo.Tutorial_5_IsCompleted)
        {
            _playerInfo.Tutorial_5_IsCompleted = true;
        }
        if (!_playerInfo.Tutorial_6_IsCompleted)
        {
            MainCommand.Send("TutorialPanel_SetTutorial_6_Completed");
        }
        JumpPanel.SetActive(false);
        JumpButton.gameObject.SetActive(false);
        Button1.gameObject.SetActive(false);
        button2.gameObject.SetActive(false);
        // Every direct child of this panel is deactivated, so the next tutorial shown here must
        // reactivate what it needs.
        for (int i = 0; i < this.transform.childCount; i++)
        {
            this.transform.GetChild(i).gameObject.SetActive(false);
        }
        MainCommand.Send("TutorialPanel_Close");
        // The HUD restore runs 0.1 s later through Main.Instance.Delay, after the close message
        // has been sent. It repeats what tutorial 6's completion does: HUD visuals back on, unlock
        // buttons from item 3 on shown, DakaBtn's icon shown and item scrolling enabled.
        Main.Instance.Delay(0.1f, () =>
        {
            open(GameObject.Find("Canvas/DownBtnPanel").transform);
            open(GameObject.Find("Canvas/MiddleTopLine/TopBtnPanel").transform);
            ScrollRect rect = GameObject.Find("Canvas/MiddlePanel/ItemPanelBG").GetComponent<ScrollRect>();

            Transform itemPanelTransform = rect.transform.GetChild(0);
            for (int i = 3; i < itemPanelTransform.childCount; i++)
            {
                Transform item = itemPanelTransform.GetChild(i);
                item.Find("UnLockImgBG/UnLockBtn").gameObject.SetActive(true);
            }
            GameObject.Find("Canvas/MiddleTopLine/TopBtnPanel/DakaBtn").transform.GetChild(0).GetComponent<Image>().enabled = true;

            GameObject.Find("Canvas/MiddlePanel/ItemPanelBG").GetComponent<ScrollRect>().enabled = true;
        });
    }
    /// <summary>
    /// Closes the confirm popup and leaves the tutorial where it was.
    /// </summary>
    public void JumpNoButtonClicked()
    {
        JumpPanel.SetActive(false);
    }

    /// <summary>
    /// Entry point from outside. The player info and step list are stored on every call, but the
    /// panel is only set up again when id differs from the current ID; a repeated id just swaps the
    /// data and renders nothing.
    /// </summary>
    public void UpdateData(PlayerInfo playerInfo, List<TutorialPanelData> list, int id)
    {
        _playerInfo = playerInfo;
        _tutorialList = list;

        if (id != ID)
        {
            Debug.Log("正在进行新手教程：" + id);
            ID = id;
            isbaijiashowd = false;
            index = 0;
            // StartPanel is shown only for id 0 and hidden for every other id.
            StartPanel.SetActive(ID == 0);
            if (ID == 0)
            {
                // Id 0 runs the opening animation with 0.5 s reveals and 0.5 s holds, reports step
                // makeStep(0), sends index 0 and returns, so none of the panel setup below applies
                // to it.
                startAnimation(0, 0.5f, 0.5f);
                JuLiangSDK.gt_new(0, makeStep(0));
                MainCommand.Send("TutorialPanel_SetTutorial_index", index);
                return;
            }
            // For tutorial 8 the SUPPanel clone's LookVideoButton and HeiKaButton switch which of
            // their children are active, a cooldown start time is recorded and the panel is
            // tweened upward.
            if (ID == 8)
            {
                RectTransform rt = GameObject.Find("Canvas/SUPPanel(Clone)").GetComponent<RectTransform>();
                var highRt=rt.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>();

                var c = rt.GetComponent<SUPPanel>();

                var objectTF = c.LookVideoButton.transform;
                objectTF.GetChild(0).gameObject.SetActive(false);
                objectTF.GetChild(1).gameObject.SetActive(false);
                objectTF.GetChild(2).gameObject.SetActive(true);

                c.HeiKaButton.transform.GetChild(1).gameObject.SetActive(false);
                c.HeiKaButton.transform.GetChild(2).gameObject.SetActive(false);
                c.HeiKaButton.transform.GetChild(3).gameObject.SetActive(false);
                c.HeiKaButton.transform.GetChild(4).gameObject.SetActive(true);



                // The cooldown start uses local DateTime.Now and is followed by a message that
                // puts the SUPPanel on cooldown.
                _playerInfo.SUP_StartCDTime = System.DateTime.Now;
                MainCommand.Send("SUPPanel_SetIsOnCD", true);

                int value = 0;
           
                // Tweens the panel's bottom and top offsets together from 0, which moves it
                // without resizing. Example: highRt height 900 and screenHeightm 1.5 give an end
                // value of 900 / 3 × 1.5 = 450 over 0.5 s.
                DOTween.To( () =>
                {
                    return value;
                }, (v) => {

                    rt.offsetMin = new Vector2(0, (float)v);
                    rt.offsetMax = new Vector2(0, (float)v);
                }, highRt.rect.height/3*screenHeightm, 0.5f);
            }
            TalkButton.enabled = true;
            TalkButton.gameObject.SetActive(true);
            // Visibility by id: background and chat list for id 1, invite panel for id 4, and the
            // portrait dialog for every other id.
            BGPanel.SetActive(ID == 1 || ID == 4);
            Panel_1.SetActive(ID == 1);
            InvitePanel.SetActive(ID == 4);
            PeopleImage.transform.parent.gameObject.SetActive(ID != 1 && ID != 4);
            // The mask starts visible only for tutorials 5, 8, 9 and 10 (tutorial 6 turns it on
            // just below) and is set up with no target.
            MaskPanel.gameObject.SetActive(ID == 5 || ID == 8 || ID == 9 || ID == 10);
            MaskPanel.InitMaskPanel(null, null, -1);
            JumpButton.gameObject.SetActive(ID == 5 || ID == 6);
            // Tutorial 6 starts with the shop panel hidden and both the mask and the talk button
            // visible.
            if (ID == 6)
            {
                Shop3Panel.SetActive(false);
                MaskPanel.gameObject.SetActive(true);
                TalkButton.gameObject.SetActive(true);
            }
            if (ID == 5 || ID == 6)
            {

                // Tutorials 5 and 6 resume from the saved Tutorial_index. The branch hides unlock
                // buttons from item 3 on and turns off the HUD visuals through hide().
                index = playerInfo.Tutorial_index;
                Debug.Log("当前index =" + index);
                ScrollRect rect = GameObject.Find("Canvas/MiddlePanel/ItemPanelBG").GetComponent<ScrollRect>();

                Transform itemPanelTransform = rect.transform.GetChild(0);
                for (int i = 3; i < itemPanelTransform.childCount; i++)
                {
                    Transform item = itemPanelTransform.GetChild(i);
                    item.Find("UnLockImgBG/UnLockBtn").gameObject.SetActive(false);
                }

                hide(GameObject.Find("Canvas/DownBtnPanel").transform);
                hide(GameObject.Find("Canvas/MiddleTopLine/TopBtnPanel").transform);
                if (ID == 6)
                {
                    RectTransform dkb = GameObject.Find("Canvas/DownBtnPanel/DoubleOpenButton").GetComponent<RectTransform>();
                    dkb.GetComponent<Image>().enabled=true ;
                    dkb.transform.GetChild(0).GetComponent<Text>().enabled = true;
                }
                   // The buy-times button's visuals are turned back on after hide() disabled
                   // everything under TopBtnPanel.
                   var buy = GameObject.Find("Canvas/MiddleTopLine/TopBtnPanel/BuyTimesBtn");
                buy.GetComponent<Image>().enabled = true;
                buy.transform.GetChild(0).GetComponent<Image>().enabled = true;
              
                // Clearing needaddself makes this ButtonClicked run the setup for the resumed
                // index without advancing. The else branch further down then reports and renders
                // the same index again.
                needaddself = false;
                ButtonClicked();
            }
            // Tutorial 10 also resumes from the saved index and locks the item list scroll before
            // running its step setup.
            if (ID == 10)
            {
                index = playerInfo.Tutorial_index;
                Debug.Log("当前index =" + index);
                
                needaddself = false;
                GameObject.Find("Canvas/MiddlePanel/ItemPanelBG").GetComponent<ScrollRect>().enabled = false;
                ButtonClicked();
            }

            // Id -1 sets up the state after the tutorials: HUD visuals hidden, item scroll and
            // shop panel on, dialog, mask and talk button hidden, unlock buttons from item 3 on
            // hidden and the buy-times button visible. It renders no step.
            if (ID == -1)
            {
                hide(GameObject.Find("Canvas/DownBtnPanel").transform);
                hide(GameObject.Find("Canvas/MiddleTopLine/TopBtnPanel").transform);
                ScrollRect rect = GameObject.Find("Canvas/MiddlePanel/ItemPanelBG").GetComponent<ScrollRect>();
                rect.enabled = true;
                Shop3Panel.SetActive(true);
                PeopleImage.transform.parent.gameObject.SetActive(false);
                MaskPanel.gameObject.SetActive(false);
                TalkButton.gameObject.SetActive(false);

                
                Transform itemPanelTransform = rect.transform.GetChild(0);
                for (int i = 3; i < itemPanelTransform.childCount; i++)
                {
                    Transform item = itemPanelTransform.GetChild(i);
                    item.Find("UnLockImgBG/UnLockBtn").gameObject.SetActive(false);
                }

                var buy = GameObject.Find("Canvas/MiddleTopLine/TopBtnPanel/BuyTimesBtn");
                buy.GetComponent<Image>().enabled = true;
                buy.transform.GetChild(0).GetComponent<Image>().enabled = true;
            }
            else
            {
                // Every other id reports and renders the current index. UpdateUI reads the list at
                // index directly, so the list must have more than index entries, and it must not
                // be empty for a tutorial starting at 0.
                JuLiangSDK.gt_new(0, makeStep(index));
                MainCommand.Send("TutorialPanel_SetTutorial_index", index);
                UpdateUI();
            }
        }
    }

    /// <summary>
    /// Marks that the opening scroll at piece 4 has run, so the next startAnimation(4) call reveals
    /// piece 4 instead of scrolling again.
    /// </summary>
    bool change = false;

    /// <summary>
    /// Plays the opening sequence by calling itself once per finished piece: i selects the child
    /// under StartPanel's first child, time is the animation length and keeptime the pause after
    /// each piece. With 0.5 and 0.5, pieces 0 to 3 take 1 s each.
    /// </summary>
    void startAnimation(int  i,float time, float keeptime )
    {
        // When i passes the last child, the else branch at the end turns on scrolling and arms the
        // finish button.
        if (i < StartPanel.transform.GetChild(0).childCount)
        {
            var rt = StartPanel.transform.GetChild(0).GetChild(i).GetComponent<RectTransform>();
            // Pieces 0 to 3 grow from zero to full scale, pause for keeptime, and move on to the
            // next index.
            if (i<=3)
            {
                rt.gameObject.SetActive(true);
                rt.localScale = Vector3.zero;
                // ++i changes the captured parameter, so each completion callback continues with
                // the next piece.
                rt.DOScale(Vector3.one, time).onComplete = () =>
                {
                    Main.Instance.Delay(keeptime, () =>
                    {
                        startAnimation(++i, time, keeptime);
                    });
                };
            }else if (i == 4&&!change)
            {

                // The first pass at piece 4 scrolls the container instead: its anchoredPosition.y
                // goes from 0 to its height minus StartPanel's height over 0.7 s. For example,
                // 2400 − 1280 gives 1120. It then calls again with the same i and change set.
                rt = StartPanel.transform.GetChild(0).GetComponent<RectTransform>();
                DOTween.To(() =>
                {
                    return 0f;
                }, (v) => {

                    rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, (float)v);
                }, rt.rect.height- StartPanel.GetComponent<RectTransform>().rect.height, 0.7f).onComplete = () =>
                {
                    Main.Instance.Delay(keeptime, () =>
                    {
                        change = true;
                        startAnimation(i, time, keeptime);
                    });
                };

            }
            else
            {
                // Reached for piece 4 after the scroll and for pieces past 4; piece 4 scales in,
                // and later pieces slide in from the left.
                rt.gameObject.SetActive(true);
                if (i == 4)
                {
                    rt.localScale = Vector3.zero;
                    rt.DOScale(Vector3.one, time).onComplete = () =>
                    {
                        Main.Instance.Delay(keeptime, () =>
                        {
                            change = true;
                            startAnimation(++i, time, keeptime);
                        });
                    };
                }
                else
                {
                    // Places the piece half the parent width plus its own width to the left in
                    // anchored units, then moves its world x to the centered position converted to
                    // pixels. For example, (360 − 150) × 1.5 = 315.
                    rt.anchoredPosition = new Vector2(-(screenWidth / 2 + rt.rect.width), rt.anchoredPosition.y);
                    (rt.DOMoveX((screenWidth / 2 - rt.rect.width / 2) * screenWidthm, time / 2)).onComplete = () =>
                    {
                        // After arriving, the piece stretches to 1.5 on X and back to 1, each
                        // taking a quarter of time, then pauses and continues with the next index.
                        rt.DOScaleX(1.5f, time / 4).onComplete = () =>
                        {
                            rt.DOScaleX(1, time / 4).onComplete = () =>
                            {
                                Main.Instance.Delay(keeptime, () =>
                                {
                                    startAnimation(++i, time, keeptime);
                                });
                            };
                        };
                    };

                }

            }

        }
        else
        {
            //完成开场动画点击确定完成第一步
            ScrollRect rect = StartPanel.GetComponent<ScrollRect>();
            // Once every piece is shown, the player can scroll StartPanel and the finish button
            // becomes active.
            rect.enabled = true;
            // Finishing reports makeStep(1) and sends the tutorial 1 completion message. The
            // listener is added each time this branch runs.
            StartCompletedButton.onClick.AddListener(() =>
            {
                JuLiangSDK.gt_new(0, makeStep(1));
                MainCommand.Send("TutorialPanel_SetTutorial_1_Completed");
                Debug.Log("开场引导结束");
            });
        }
    }
    /// <summary>
    /// Turns off the Image and Text components of every descendant of parent, depth first.
    /// GameObjects stay active, so layout and other scripts keep running; open() reverses it.
    /// </summary>
    void hide(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            // Children with neither component are skipped but still searched for descendants.
            Image image = child.GetComponent<Image>();
            if (image)
            {
                image.enabled = false;
            }
            Text text = child.GetComponent<Text>();
            if (text)
            {
                text.enabled = false;
            }
            if (child.childCount != 0)
            {
                hide(child);
            }
        }
    }
    /// <summary>
    /// Turns the Image and Text components of every descendant back on. Components that were off
    /// before hide() ran are turned on as well.
    /// </summary>
    void open(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            Image image = child.GetComponent<Image>();
            if (image)
            {
                image.enabled = true;
            }
            Text text = child.GetComponent<Text>();
            if (text)
            {
                text.enabled = true;
            }
            if (child.childCount != 0)
            {
                open(child);
            }
           
        }
    }
    /// <summary>
    /// One-shot callback that UpdateUI runs after rendering; the tutorial 5 cases use it to move
    /// index forward after a step has been shown.
    /// </summary>
    System.Action updataUIComplete;
    /// <summary>
    /// Renders the step at index. For most ids it fills the portrait or text-only bubble, for id 1
    /// it appends a chat row, and for id 4 it only turns off the talk button.
    /// </summary>
    void UpdateUI()
    {

        TutorialPanelData item = _tutorialList[index];
        if (ID != 1 && ID != 4)
        {
            // People -1 means a text-only bubble; any other value picks the portrait sprite.
            if (item.People != -1)
            {
                TalkImageWithoutPeople.gameObject.SetActive(false);
                PeopleImage.gameObject.SetActive(true);
                // PeopleSprites must contain item.People or this throws.
                PeopleImage.sprite = PeopleSprites[item.People];
                TalkText.text = getDataText(item.Text);
            }
            else
            {
                PeopleImage.gameObject.SetActive(false);
                TalkImageWithoutPeople.gameObject.SetActive(true);
                TalkTextWithoutPeople.text = getDataText(item.Text);
            }
        }
        else if (ID == 1)
        {
            // Restarting tutorial 1 from index 0 hides every existing chat row, so rows can be
            // reused when the tutorial is replayed.
            if (index == 0)
            {
                for (int i = 0; i < Panel_1GridLayoutGroup.transform.childCount; i++)
                {
                    Panel_1GridLayoutGroup.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            GameObject go = null;
            // Row number index is reused when it exists; otherwise the list grows by one row
            // cloned from row 0.
            if (index < Panel_1GridLayoutGroup.transform.childCount)
            {
                go = Panel_1GridLayoutGroup.transform.GetChild(index).gameObject;
            }
            else
            {
                RectTransform rectTransform = Panel_1GridLayoutGroup.GetComponent<RectTransform>();
                // Height for one more row, cell plus spacing. Example: 3 rows, cell 200 and
                // spacing 20 give 4 × 200 + 4 × 20 = 880.
                float height = 
                    (rectTransform.transform.childCount + 1) * Panel_1GridLayoutGroup.cellSize.y
                     + (rectTransform.childCount + 1) * Panel_1GridLayoutGroup.spacing.y;
                rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, height);
                // The clone copies row 0 in whatever state it is in; the lines below set which
                // speaker layout and text it shows.
                go = GameObject.Instantiate(Panel_1GridLayoutGroup.transform.GetChild(0).gameObject, Panel_1GridLayoutGroup.transform);
                // Scrolls the chat to the bottom so the new row is in view.
                Panel_1_ScrollPanel.verticalNormalizedPosition = 0;
            }
            // Child 0 and child 1 of a row are the two speaker layouts. item.People must be 0 or 1
            // here, since it also picks the child that holds the text.
            go.transform.GetChild(0).gameObject.SetActive(item.People == 0);
            go.transform.GetChild(1).gameObject.SetActive(item.People == 1);
            Text text = go.transform.GetChild(item.People).GetChild(0).GetChild(0).GetComponent<Text>();
            text.text = getDataText(item.Text);
            go.SetActive(true);
        }
        else if (ID == 4)
        {
            // The invite tutorial moves on through InvitePanelButton, so the talk button is turned
            // off.
            TalkButton.enabled = false;
        }
        // The callback runs after rendering, so an index change made inside it affects the next
        // click, not the text already shown.
        if (updataUIComplete != null)
        {
            updataUIComplete();
        }
    }



    /// <summary>
    /// Builds rich text from '|'-separated segments, and the separators are dropped. A segment
    /// starting with "red" in any letter case loses those three letters and is wrapped in a red
    /// color tag. Example: "Tap |redhere| now" gives "Tap &lt;color=red&gt;here&lt;/color&gt; now";
    /// an empty input gives an empty result.
    /// </summary>
    string getDataText(string dataText)
    {
        var texts = dataText.Split('|');

        string result = string.Empty;
        foreach (var item in texts)
        {
            if (item.StartsWith("red", StringComparison.OrdinalIgnoreCase))
            {
                result += "<color=red>" + item.Substring(3) + "</color>";
            }
            else
            {
                result += item;
            }
        }
        return result;
    }

    /// <summary>
    /// true: the next ButtonClicked advances index. false: the next call keeps index, used after
    /// resuming or after a showButton choice, and then resets this to true.
    /// </summary>
    bool needaddself = true;

    // Update is called once per frame
    void Update()
    {
        // Moved to the end of its parent every frame, so in uGUI it draws above siblings that are
        // added or reordered later.
        transform.SetAsLastSibling();
    }
}
