/*
 * Drives one shop panel's widgets. At Start it caches its own RectTransform and the unlock
 * button's laid-out size. SetBg loads a background prefab from Resources by numeric id and places
 * an instance behind the panel's other children. SetLock shows or hides the unlock overlay. When
 * showing it, SetLock fills in the name and price texts and switches the button between a grey
 * static sprite and a bright animated one. Start has to run before SetLock takes the dark path,
 * because that path writes the cached size back.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUI : MonoBehaviour {

    private RectTransform SelfRT;

    [Header("金币")]
    public Image CoinImagePerfabs;
    public GameObject CoinBin;
    
    public Text ShopNameText;
    public Text LevelText;

    public Text GainText;  // 研究所升级前赚钱速度

    public Button UpgradeButton;
    public Text UpgradeCostText;
    public Text UpdaradeTimesText;

    public Image SpeedImage;
    public Image SpeedImageBGImage;
    public Animator SpeedImageAnimator;

    public Image UnLockBGImage;
    public Button UnLockButton;
    public Animator UnLockButtonAnimator;
    public Text UnLockNameText;
    public Text UnLockCoinText;
    public Image UnLockImage;

    public GameObject Progress;

    // 遮罩
    public GameObject Mask1;
    // 遮罩
    public GameObject Mask2;
    // 遮罩
    public GameObject Mask3_All;

    // 黑卡
    public GameObject BlackCard;
    // 黑卡面板
    public GameObject BlackCardPanel;

    private PlayerInfo playerInfo;
    private valsano.ShopData shopData;

    /// <summary>
    /// 玩家是否可以解锁这个店铺
    /// </summary>
    private bool canUnLock;

    private bool isLock = true;

    private string canotUnLockReason = "败家币不够，无法解锁。";

    private bool isRunMakeMoney;
    private bool runMakeMoneyByPerSeconds;

    // 目标数据管理
    private TargetDataManager _targetDataManager = new TargetDataManager();

    // 解锁按钮大小
    private Vector2 unLockButtonSize;

	// Use this for initialization
	void Start () {
        SelfRT = GetComponent<RectTransform>();

        RectTransform rt = UnLockButton.GetComponent<RectTransform>();
        // The size recorded here is written back as sizeDelta in SetLock after the grey sprite
        // replaces the animated one.
        unLockButtonSize = new Vector2(rt.rect.width, rt.rect.height); 
    }
	
	// Update is called once per frame
	void Update () {
        
    }

    /// <summary>
    /// 设置公司的背景图片。
    /// </summary>
    /// <param name="shopBGImageID"></param>
    public void SetBg(int shopBGImageID)
    {
        // If no prefab exists at this path, Resources.Load returns null, and the Instantiate call
        // below then throws.
        GameObject _gameObject = Resources.Load<GameObject>("Prefabs/UI/SkeletonGraphic/" + shopBGImageID); 

        GameObject go = Instantiate(_gameObject, this.transform);

        // UI children draw in sibling order, so moving the instance to the first slot puts the
        // background behind everything else under this transform.
        go.transform.SetAsFirstSibling();

        // For example, id 3 produces the name "shopBGImageID3".
        go.name = "shopBGImageID" + shopBGImageID;
    }

    public void SetLock(bool _enable, int shopID, string shopName, string unlockMoneyString,  bool isDark )
    {
        if (_enable)
        {
            // The icon is loaded only once. Later calls keep the existing sprite, even if they
            // pass a different shopID.
            if (UnLockImage.sprite == null)
            {
                UnLockImage.sprite = Resources.Load<Sprite>("Textures/目标/目标图标" + shopID);
            }

            UnLockNameText.text = shopName;
            UnLockCoinText.text = unlockMoneyString;

            if (isDark)
            {
            
                // The animator's enabled flag also serves as the current lit or dark state, so
                // repeated dark calls skip reloading the sprite and resizing the button.
                if (UnLockButtonAnimator.enabled) // 如果动画是开启的
                {
                    string path = "Textures/主界面/项目解锁按钮灰";

                    UnLockButtonAnimator.enabled = false;
                    UnLockButton.image.sprite = Resources.Load<Sprite>(path);

                    RectTransform rt = UnLockButton.GetComponent<RectTransform>();
                    rt.sizeDelta = unLockButtonSize;
                }
            }
            else
            {
                if (!UnLockButtonAnimator.enabled) // 如果动画是关闭的
                {
                    string path = "Textures/主界面/项目解锁按钮亮";

                    UnLockButtonAnimator.enabled = true;
                    UnLockButton.image.sprite = Resources.Load<Sprite>(path); 
                }
            }
        }

        // This runs for both values of _enable. When it is false, only the overlay is hidden, and
        // the texts and sprites keep their last values.
        UnLockBGImage.gameObject.SetActive(_enable);
    }    
}
