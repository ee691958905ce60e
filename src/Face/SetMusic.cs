/*
 * Plays click sounds for buttons across one UI Canvas and passes some of those clicks on to a
 * GameManager component. Start finds each button by a fixed child path under Canvas and adds its
 * listeners. Plain buttons call one of Change0 to Change4, and each of those passes a fixed index
 * to BackMusic.Music on the backmusic object. Item level-up, unlock, invest, Daka/Meiri and Baijia
 * buttons first run a gated handler that plays the sound only if the button's current Image sprite
 * has an expected name, and then call a GameManager method. All three inspector references and
 * every looked-up path must exist, or the rest of Start's registrations are skipped.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Listeners are added only at runtime in Start, so they never appear in a Button's inspector
/// OnClick list. The component must sit on an active GameObject for Start to run at all.
/// </summary>
public class SetMusic : MonoBehaviour
{
    /// <summary>
    /// Root of every path lookup, both in Start and in the gated handlers. The handlers resolve
    /// their paths again on every click, so a renamed or moved child fails only when it is clicked.
    /// </summary>
    public GameObject Canvas;
    /// <summary>
    /// Must carry a BackMusic component. Every handler fetches it with GetComponent on each call
    /// instead of caching it, so a missing component throws when Music is called on the null
    /// result.
    /// </summary>
    public GameObject backmusic;
    /// <summary>
    /// Object that carries the GameManager component. In the delegates, the bare name GameManager
    /// is this GameObject field, while the generic argument in GetComponent&lt;GameManager&gt;() is
    /// resolved as the component type.
    /// </summary>
    public GameObject GameManager;

    int i;

    // Start is called before the first frame update
    void Start()
    {
        //ui按钮 - 点击后播放声音

        //第一层级 ui
        Canvas.transform.Find("TopPanel").Find("HeikaImgBG").Find("AddKey").GetComponent<Button>().onClick.AddListener(Change2);

        // The header buttons share Change2, the same unconditional sound index 2 given to AddKey
        // above.
        Canvas.transform.Find("TopPanel").Find("HeadImg").GetComponent<Button>().onClick.AddListener(Change2);
        Canvas.transform.Find("TopPanel").Find("RankImg").GetComponent<Button>().onClick.AddListener(Change2);
        // Transform.Find accepts a slash-separated path, so "MiddleTopLine/TopBtnPanel" reaches
        // the same child as two chained Find calls would.
        Canvas.transform.Find("MiddleTopLine/TopBtnPanel").Find("DakaBtn").GetComponent<Button>().onClick.AddListener(Change2);
        Canvas.transform.Find("MiddleTopLine/TopBtnPanel").Find("Image (1)").GetComponent<Button>().onClick.AddListener(Change2);
        Canvas.transform.Find("MiddleTopLine/TopBtnPanel").Find("Image (3)").GetComponent<Button>().onClick.AddListener(Change2);
        Canvas.transform.Find("MiddleTopLine/TopBtnPanel").Find("ConsumeOpen").GetComponent<Button>().onClick.AddListener(Change2);
        // BuyTimesBtn is the one button in this row wired to Change3 (index 3) rather than
        // Change2.
        Canvas.transform.Find("MiddleTopLine/TopBtnPanel").Find("BuyTimesBtn").GetComponent<Button>().onClick.AddListener(Change3);
        // Each bottom-bar button plays index 2 with no state check.
        Canvas.transform.Find("DownBtnPanel").Find("GameBtn").GetComponent<Button>().onClick.AddListener(Change2);
        Canvas.transform.Find("DownBtnPanel").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(Change2);
        Canvas.transform.Find("DownBtnPanel").Find("Image (3)").GetComponent<Button>().onClick.AddListener(Change2);
        Canvas.transform.Find("DownBtnPanel").Find("Travel").GetComponent<Button>().onClick.AddListener(Change2);
        Canvas.transform.Find("DownBtnPanel").Find("DoubleOpen").GetComponent<Button>().onClick.AddListener(Change2);

        //第二层级 ui
        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { Change1InsetCoin(1); });

        // Each button gets two listeners. Runtime listeners on a UnityEvent run in the order they
        // were added, so Change1InsetCoin(1) reads the button's sprite before itemLevelUpBtn(1)
        // runs. If that handler changes the sprite, swapping the two registrations would make the
        // sound check see the new sprite instead.
        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemLevelUpBtn(1); });

        // Item slots are numbered one higher than the object suffix: the unsuffixed ItemBG is 1,
        // ItemBG (1) is 2, and so on up to ItemBG (9), which is 10. Both the sound check and the
        // GameManager call take the same number.
        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (1)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { Change1InsetCoin(2); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (1)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemLevelUpBtn(2); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (2)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { Change1InsetCoin(3); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (2)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemLevelUpBtn(3); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (3)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { Change1InsetCoin(4); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (3)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemLevelUpBtn(4); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (4)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { Change1InsetCoin(5); });

        // Same pattern for slot 5, found at ItemBG (4). The argument must equal the matching case
        // key in Change1InsetCoin, or the sound check inspects a different row.
        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (4)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemLevelUpBtn(5); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (5)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { Change1InsetCoin(6); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (5)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemLevelUpBtn(6); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (6)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { Change1InsetCoin(7); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (6)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemLevelUpBtn(7); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (7)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { Change1InsetCoin(8); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (7)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemLevelUpBtn(8); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (8)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { Change1InsetCoin(9); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (8)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemLevelUpBtn(9); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (9)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { Change1InsetCoin(10); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (9)").Find("ItemLevelUpBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemLevelUpBtn(10); });

        // Both fly-money objects play index 4 on every click, whatever their state.
        Canvas.transform.Find("UI_FlyMoneyParent").Find("FlyMoneyObjMore").GetComponent<Button>().onClick.AddListener(Change4);
        Canvas.transform.Find("UI_FlyMoneyParent").Find("FlyMoneyObjLittle").GetComponent<Button>().onClick.AddListener(Change4);

        // The unlock buttons follow the level-up pattern, nested one level deeper under
        // UnLockImgBG. Change2Project checks the sprite first, then itemUnlockBtn receives the
        // same suffix-plus-one slot number.
        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Project(1); });

        // This is registered after Change2Project(1), so the unlock sound decision is made from
        // the sprite as it was before the unlock handler runs.
        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemUnlockBtn(1); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (1)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Project(2); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (1)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemUnlockBtn(2); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (2)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Project(3); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (2)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemUnlockBtn(3); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (3)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Project(4); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (3)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemUnlockBtn(4); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (4)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Project(5); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (4)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemUnlockBtn(5); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (5)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Project(6); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (5)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemUnlockBtn(6); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (6)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Project(7); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (6)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemUnlockBtn(7); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (7)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Project(8); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (7)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemUnlockBtn(8); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (8)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Project(9); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (8)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemUnlockBtn(9); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (9)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Project(10); });

        Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (9)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().itemUnlockBtn(10); });


        // These open or expand buttons play unconditionally: the player change button uses index 2
        // and both rank MoreBtn buttons use index 3.
        Canvas.transform.Find("PlayerPanel").Find("HeadImg").Find("ChangeBtn").GetComponent<Button>().onClick.AddListener(Change2);
        Canvas.transform.Find("RankPanel").Find("MiddlePanel").Find("RankPanel").Find("Image (24)").Find("MoreBtn").GetComponent<Button>().onClick.AddListener(Change3);
        Canvas.transform.Find("RankPanel").Find("MiddlePanel").Find("RankPanel").Find("Image (23)").Find("MoreBtn").GetComponent<Button>().onClick.AddListener(Change3);


        // Here one delegate makes both calls in a fixed order, sound check first and then
        // getDakaBtn, instead of two separate listeners. The result is the same ordering as the
        // paired registrations elsewhere.
        Canvas.transform.Find("DakaPanel/MiddlePanel/DakaImg/GetBtn").gameObject.GetComponent<Button>().onClick.AddListener(delegate
        {
            Change3DaKai(1);
            GameManager.GetComponent<GameManager>().getDakaBtn();
        });

        // The unsuffixed Meiri "Image" slot uses case 2 of Change3DaKai and passes 1 to
        // getMeiriBtn. The two methods number the slots differently, because case 1 of
        // Change3DaKai belongs to the Daka button above.
        Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image").Find("GetBtn").GetComponent<Button>().onClick.AddListener(delegate
        {
            Change3DaKai(2);
            GameManager.GetComponent<GameManager>().getMeiriBtn(1);
        });


        // For Image (2) through Image (7), both calls receive the suffix plus one: Image (2) gives
        // case 3 and getMeiriBtn(3).
        Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (2)").Find("GetBtn").GetComponent<Button>().onClick.AddListener(delegate { Change3DaKai(3); });

        Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (2)").Find("GetBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().getMeiriBtn(3); });

        Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (3)").Find("GetBtn").GetComponent<Button>().onClick.AddListener(delegate { Change3DaKai(4); });

        Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (3)").Find("GetBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().getMeiriBtn(4); });

        Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (4)").Find("GetBtn").GetComponent<Button>().onClick.AddListener(delegate { Change3DaKai(5); });

        Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (4)").Find("GetBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().getMeiriBtn(5); });

        Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (5)").Find("GetBtn").GetComponent<Button>().onClick.AddListener(delegate { Change3DaKai(6); });

        Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (5)").Find("GetBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().getMeiriBtn(6); });


        Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (6)").Find("GetBtn").GetComponent<Button>().onClick.AddListener(delegate { Change3DaKai(7); });

        Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (6)").Find("GetBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().getMeiriBtn(7); });

        Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (7)").Find("GetBtn").GetComponent<Button>().onClick.AddListener(delegate { Change3DaKai(8); });

        Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (7)").Find("GetBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().getMeiriBtn(8); });

        // Image (1) is wired last. Its sound check uses case 9 while getMeiriBtn receives 2, so
        // when editing, match a case key to its path inside Change3DaKai, not to the GameManager
        // argument.
        Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (1)").Find("GetBtn").GetComponent<Button>().onClick.AddListener(delegate { Change3DaKai(9); });

        Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (1)").Find("GetBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().getMeiriBtn(2); });

        // All six Expand buy buttons play index 4 unconditionally, even when a purchase may not go
        // through.
        Canvas.transform.Find("ExpandPanel").Find("MiddlePanel").Find("ExpandBg").Find("BuyBtn").GetComponent<Button>().onClick.AddListener(Change4);
        Canvas.transform.Find("ExpandPanel").Find("MiddlePanel").Find("ExpandBg (1)").Find("BuyBtn").GetComponent<Button>().onClick.AddListener(Change4);
        Canvas.transform.Find("ExpandPanel").Find("MiddlePanel").Find("ExpandBg (2)").Find("BuyBtn").GetComponent<Button>().onClick.AddListener(Change4);
        Canvas.transform.Find("ExpandPanel").Find("MiddlePanel").Find("ExpandBg (3)").Find("BuyBtn").GetComponent<Button>().onClick.AddListener(Change4);
        Canvas.transform.Find("ExpandPanel").Find("MiddlePanel").Find("ExpandBg (4)").Find("BuyBtn").GetComponent<Button>().onClick.AddListener(Change4);
        Canvas.transform.Find("ExpandPanel").Find("MiddlePanel").Find("ExpandBg (5)").Find("BuyBtn").GetComponent<Button>().onClick.AddListener(Change4);

        //第三层级 ui
        
        Canvas.transform.Find("HaitianPanel").Find("DownPanel").Find("SureBtn").GetComponent<Button>().onClick.AddListener(Change2);
        Canvas.transform.Find("HaitianPanel").Find("BlackPanel").Find("ADPanel").Find("SureBtn").GetComponent<Button>().onClick.AddListener(Change2);

        // The custom card button in the consume page plays index 4.
        Canvas.transform.Find("UI_ConsumeMoney").Find("PageParent").Find("ButtonCustomCard").GetComponent<Button>().onClick.AddListener(Change4);

        // Invest buttons use the same suffix-plus-one numbering: InvestImg is 1 and InvestImg (9)
        // is 10. Change2Invest runs before sureInvestBtn because it is added first.
        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Invest(1); });

        // This sends the same slot number to GameManager. It runs on every click, even when
        // Change2Invest stayed silent.
        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate
        {
            GameManager.GetComponent<GameManager>().sureInvestBtn(1);
        });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (1)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Invest(2); });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (1)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate
        {
            GameManager.GetComponent<GameManager>().sureInvestBtn(2);
        });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (2)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Invest(3); });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (2)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate
        {
            GameManager.GetComponent<GameManager>().sureInvestBtn(3);
        });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (3)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Invest(4); });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (3)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate
        {
            GameManager.GetComponent<GameManager>().sureInvestBtn(4);
        });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (4)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Invest(5); });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (4)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate
        {
            GameManager.GetComponent<GameManager>().sureInvestBtn(5);
        });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (5)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Invest(6); });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (5)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate
        {
            GameManager.GetComponent<GameManager>().sureInvestBtn(6);
        });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (6)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Invest(7); });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (6)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate
        {
            GameManager.GetComponent<GameManager>().sureInvestBtn(7);
        });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (7)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Invest(8); });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (7)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate
        {
            GameManager.GetComponent<GameManager>().sureInvestBtn(8);
        });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (8)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Invest(9); });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (8)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate
        {
            GameManager.GetComponent<GameManager>().sureInvestBtn(9);
        });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (9)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Invest(10); });

        Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (9)").Find("InvestBtn").GetComponent<Button>().onClick.AddListener(delegate
        {
            GameManager.GetComponent<GameManager>().sureInvestBtn(10);
        });

        // The all-invest button uses case 11 of Change2Invest, which checks AllInvestBtn's own
        // sprite against a different expected name than the per-slot buttons.
        Canvas.transform.Find("InvestPanel").Find("AllInvestBtn").GetComponent<Button>().onClick.AddListener(delegate { Change2Invest(11); });

        // Added after the case 11 check, so the check reads the sprite before allInvestBtn runs.
        Canvas.transform.Find("InvestPanel").Find("AllInvestBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().allInvestBtn(); });

        // All ten per-item select entries and AllSelectImgBG play index 3 unconditionally. The
        // path strings must match the hierarchy names exactly as written, including
        // "EachSelevtPanel".
        Canvas.transform.Find("TargetPanel").Find("SelectPanel").Find("EachSelevtPanel").Find("ItemImgBG").GetComponent<Button>().onClick.AddListener(Change3);
        Canvas.transform.Find("TargetPanel").Find("SelectPanel").Find("EachSelevtPanel").Find("ItemImgBG (1)").GetComponent<Button>().onClick.AddListener(Change3);
        Canvas.transform.Find("TargetPanel").Find("SelectPanel").Find("EachSelevtPanel").Find("ItemImgBG (2)").GetComponent<Button>().onClick.AddListener(Change3);
        Canvas.transform.Find("TargetPanel").Find("SelectPanel").Find("EachSelevtPanel").Find("ItemImgBG (3)").GetComponent<Button>().onClick.AddListener(Change3);
        Canvas.transform.Find("TargetPanel").Find("SelectPanel").Find("EachSelevtPanel").Find("ItemImgBG (4)").GetComponent<Button>().onClick.AddListener(Change3);
        Canvas.transform.Find("TargetPanel").Find("SelectPanel").Find("EachSelevtPanel").Find("ItemImgBG (5)").GetComponent<Button>().onClick.AddListener(Change3);
        Canvas.transform.Find("TargetPanel").Find("SelectPanel").Find("EachSelevtPanel").Find("ItemImgBG (6)").GetComponent<Button>().onClick.AddListener(Change3);
        Canvas.transform.Find("TargetPanel").Find("SelectPanel").Find("EachSelevtPanel").Find("ItemImgBG (7)").GetComponent<Button>().onClick.AddListener(Change3);
        Canvas.transform.Find("TargetPanel").Find("SelectPanel").Find("EachSelevtPanel").Find("ItemImgBG (8)").GetComponent<Button>().onClick.AddListener(Change3);
        Canvas.transform.Find("TargetPanel").Find("SelectPanel").Find("EachSelevtPanel").Find("ItemImgBG (9)").GetComponent<Button>().onClick.AddListener(Change3);
        Canvas.transform.Find("TargetPanel").Find("SelectPanel").Find("AllSelectImgBG").GetComponent<Button>().onClick.AddListener(Change3);


        // The Baijia entry button plays index 2. The panel's GetBtn below is gated by its sprite
        // and then calls getBaijiaBtn, again in the order added.
        Canvas.transform.Find("BaijiaBtn").GetComponent<Button>().onClick.AddListener(Change2);
        Canvas.transform.Find("BaijiaPanel").Find("GetBtn").GetComponent<Button>().onClick.AddListener(Change4BaijiaZhiLu);
        Canvas.transform.Find("BaijiaPanel").Find("GetBtn").GetComponent<Button>().onClick.AddListener(delegate { GameManager.GetComponent<GameManager>().getBaijiaBtn(); });

        //第三层级 ui 关闭按钮 添加 监听
        Canvas.transform.Find("TargetPanel").Find("TopPanel").Find("CloseBtn").GetComponent<Button>().onClick.AddListener(Change0);
        Canvas.transform.Find("InvestPanel").Find("TopPanel").Find("CloseBtn").GetComponent<Button>().onClick.AddListener(Change0);
        // ExpandPanel's close control is the child named "Image" under TopPanel, not a CloseBtn
        // like the other panels.
        Canvas.transform.Find("ExpandPanel").Find("TopPanel").Find("Image").GetComponent<Button>().onClick.AddListener(Change0);
        Canvas.transform.Find("HaitianPanel").Find("TopPanel").Find("CloseBtn").GetComponent<Button>().onClick.AddListener(Change0);
        // Calling .transform on a Transform returns that same Transform, so these chains resolve
        // the same objects as plain chained Find calls.
        Canvas.transform.Find("HaitianPanel").transform.Find("BlackPanel").transform.Find("ADPanel").Find("CloseBtn").GetComponent<Button>().onClick.AddListener(Change0);
        Canvas.transform.Find("HaitianPanel").transform.Find("BlackPanel").transform.Find("ResultPanel").transform.Find("CloseBtn").GetComponent<Button>().onClick.AddListener(Change0);
        Canvas.transform.Find("RankPanel").Find("TopPanel").Find("CloseBtn").GetComponent<Button>().onClick.AddListener(Change0);
        Canvas.transform.Find("PlayerPanel").Find("TopPanel").Find("CloseBtn").GetComponent<Button>().onClick.AddListener(Change0);
        Canvas.transform.Find("DakaPanel").Find("TopPanel").Find("CloseBtn").GetComponent<Button>().onClick.AddListener(Change0);
        Canvas.transform.Find("BaijiaPanel").Find("TopPanel").Find("CloseBtn").GetComponent<Button>().onClick.AddListener(Change0);
        Canvas.transform.Find("GamePanel").Find("TopPanel").Find("CloseBtn").GetComponent<Button>().onClick.AddListener(Change0);
        // The black card panel's closer is ClosePanelButton, found one level under GainBlackCard.
        Canvas.transform.Find("GainBlackCard").Find("BlackCardPanel").Find("ClosePanelButton").GetComponent<Button>().onClick.AddListener(Change0);
        Canvas.transform.Find("UI_ConsumeMoney").Find("ButtonClose").GetComponent<Button>().onClick.AddListener(Change0);

        // The double-speed and long-money pages keep ButtonClose under PageParent, while
        // UI_ConsumeMoney above keeps it directly under its root.
        Canvas.transform.Find("UI_DoubleSpeedUp").Find("PageParent").Find("ButtonClose").GetComponent<Button>().onClick.AddListener(Change0);

        Canvas.transform.Find("UI_ShowLognMoney").Find("PageParent").Find("ButtonClose").GetComponent<Button>().onClick.AddListener(Change0);
        // The travel page's close is a child named "Button" under TopLine. It is the last
        // registration, so any failed lookup earlier in Start leaves it unwired.
        Canvas.transform.Find("UI_Travel").Find("ParentObjTravelALL").Find("TopLine").Find("Button").GetComponent<Button>().onClick.AddListener(Change0);
    }

    //0
    public void Change0()
    {
        // Index 0 is the sound given to every close button. The component is fetched again on each
        // call.
        backmusic.GetComponent<BackMusic>().Music(0);
    }

    //1
    public void Change1()
    {
        // No listener in Start points here. Index 1 reaches Music only through Change1InsetCoin.
        backmusic.GetComponent<BackMusic>().Music(1);
    }



    //2
    public void Change2()
    {
        // Index 2 serves most open and navigation buttons and is also the index Change2Invest and
        // Change2Project play when their checks pass.
        backmusic.GetComponent<BackMusic>().Music(2);
    }

    //3
    public void Change3()
    {
        // Index 3 serves BuyTimesBtn, the rank MoreBtn buttons and the target select entries, and
        // Change3DaKai plays it on a match.
        backmusic.GetComponent<BackMusic>().Music(3);
    }

    //4
    public void Change4()
    {
        // Index 4 serves the fly-money, expand-buy and custom card buttons, and Change4BaijiaZhiLu
        // plays it on a match.
        backmusic.GetComponent<BackMusic>().Music(4);
    }


    /// <summary>
    /// Plays index 1 for item slot i only while that slot's level-up button shows the expected
    /// sprite name. Otherwise it does nothing. The sprite name is the only state it reads, so
    /// whatever code swaps that sprite decides whether the sound plays. Any i outside 1 to 10 falls
    /// to default and stays silent.
    /// </summary>
    public void Change1InsetCoin(int i)
    {
        switch (i)
        {
            // Example: i = 1 looks up the unsuffixed ItemBG. i = 3 would look up ItemBG (2).
            case 1:
                // This is an exact string comparison with sprite.name. If the Image has no sprite
                // assigned, reading .name throws instead of returning false.
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG").Find("ItemLevelUpBtn").GetComponent<Image>().sprite.name == "项目升级按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(1);
                }
                break;
            case 2:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (1)").Find("ItemLevelUpBtn").GetComponent<Image>().sprite.name == "项目升级按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(1);
                }
                break;
            case 3:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (2)").Find("ItemLevelUpBtn").GetComponent<Image>().sprite.name == "项目升级按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(1);
                }
                break;
            case 4:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (3)").Find("ItemLevelUpBtn").GetComponent<Image>().sprite.name == "项目升级按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(1);
                }
                break;
            case 5:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (4)").Find("ItemLevelUpBtn").GetComponent<Image>().sprite.name == "项目升级按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(1);
                }
                break;
            case 6:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (5)").Find("ItemLevelUpBtn").GetComponent<Image>().sprite.name == "项目升级按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(1);
                }
                break;
            case 7:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (6)").Find("ItemLevelUpBtn").GetComponent<Image>().sprite.name == "项目升级按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(1);
                }
                break;
            case 8:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (7)").Find("ItemLevelUpBtn").GetComponent<Image>().sprite.name == "项目升级按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(1);
                }
                break;
            case 9:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (8)").Find("ItemLevelUpBtn").GetComponent<Image>().sprite.name == "项目升级按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(1);
                }
                break;
            case 10:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (9)").Find("ItemLevelUpBtn").GetComponent<Image>().sprite.name == "项目升级按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(1);
                }
                break;
            // An unknown slot number is ignored quietly, so a wrong argument in Start gives
            // silence, not an error.
            default:
                break;
        }
    }

    /// <summary>
    /// Plays index 2 for invest slot i only while its InvestBtn shows the expected sprite name.
    /// Cases 1 to 10 map to InvestImg and InvestImg (1) through (9), case 11 checks AllInvestBtn,
    /// and any other value does nothing.
    /// </summary>
    public void Change2Invest(int i)
    {
        switch (i)
        {
            case 1:
                // Example: i = 2 resolves InvestImg (1) and plays only if that button's sprite
                // name matches.
                if (Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg").Find("InvestBtn").GetComponent<Image>().sprite.name == "投资按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;

            case 2:
                if (Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (1)").Find("InvestBtn").GetComponent<Image>().sprite.name == "投资按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            case 3:
                if (Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (2)").Find("InvestBtn").GetComponent<Image>().sprite.name == "投资按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            case 4:
                if (Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (3)").Find("InvestBtn").GetComponent<Image>().sprite.name == "投资按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            case 5:
                if (Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (4)").Find("InvestBtn").GetComponent<Image>().sprite.name == "投资按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            case 6:
                if (Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (5)").Find("InvestBtn").GetComponent<Image>().sprite.name == "投资按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            case 7:
                if (Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (6)").Find("InvestBtn").GetComponent<Image>().sprite.name == "投资按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            case 8:
                if (Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (7)").Find("InvestBtn").GetComponent<Image>().sprite.name == "投资按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            case 9:
                if (Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (8)").Find("InvestBtn").GetComponent<Image>().sprite.name == "投资按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            case 10:
                if (Canvas.transform.Find("InvestPanel").Find("MiddlePanel").Find("InvestTargetPanel").Find("InvestImg (9)").Find("InvestBtn").GetComponent<Image>().sprite.name == "投资按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            // Case 11 compares against a different sprite name from cases 1 to 10, because it
            // reads the separate all-invest button's Image.
            case 11:
                if (Canvas.transform.Find("InvestPanel").Find("AllInvestBtn").GetComponent<Image>().sprite.name == "投资一键投资")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            // Values such as 0 or 12 reach this branch and play nothing.
            default:
                break;
        }
    }

    /// <summary>
    /// Plays index 4 only while Baijia GetBtn shows the expected sprite name. It runs before
    /// getBaijiaBtn because it was added to the same button first.
    /// </summary>
    public void Change4BaijiaZhiLu()
    {
        if (Canvas.transform.Find("BaijiaPanel").Find("GetBtn").GetComponent<Image>().sprite.name == "按钮")
        {
            backmusic.GetComponent<BackMusic>().Music(4);
        }
    }

    /// <summary>
    /// Plays index 3 when the chosen claim button shows its expected sprite. Case 1 reads the Daka
    /// GetBtn and expects one name. Cases 2 to 9 read the Meiri slots and expect a different shared
    /// name. Case 9 maps to Image (1), out of suffix order.
    /// </summary>
    public void Change3DaKai(int i)
    {
        switch (i)
        {
            case 1:
                // This is the only case here on the DakaImg path, and its expected sprite name
                // differs from the Meiri cases.
                if (Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("DakaImg").Find("GetBtn").GetComponent<Image>().sprite.name == "打卡登录领取")
                {
                    backmusic.GetComponent<BackMusic>().Music(3);
                }
                break;
            // Case 2 is the unsuffixed Meiri "Image". Cases 3 to 8 cover Image (2) to Image (7) in
            // order.
            case 2:
                if (Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image").Find("GetBtn").GetComponent<Image>().sprite.name == "打卡任务按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(3);
                }
                break;
            case 3:
                if (Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (2)").Find("GetBtn").GetComponent<Image>().sprite.name == "打卡任务按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(3);
                }
                break;
            case 4:
                if (Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (3)").Find("GetBtn").GetComponent<Image>().sprite.name == "打卡任务按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(3);
                }
                break;
            case 5:
                if (Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (4)").Find("GetBtn").GetComponent<Image>().sprite.name == "打卡任务按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(3);
                }
                break;
            case 6:
                if (Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (5)").Find("GetBtn").GetComponent<Image>().sprite.name == "打卡任务按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(3);
                }
                break;
            case 7:
                if (Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (6)").Find("GetBtn").GetComponent<Image>().sprite.name == "打卡任务按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(3);
                }
                break;
            case 8:
                if (Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (7)").Find("GetBtn").GetComponent<Image>().sprite.name == "打卡任务按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(3);
                }
                break;
            // Case 9 reads Image (1), matching the listener registered for that slot in Start.
            case 9:
                if (Canvas.transform.Find("DakaPanel").Find("MiddlePanel").Find("MeiriBG").Find("MeiriPanel").Find("Image (1)").Find("GetBtn").GetComponent<Image>().sprite.name == "打卡任务按钮")
                {
                    backmusic.GetComponent<BackMusic>().Music(3);
                }
                break;
            // Any other value leaves the sound off.
            default:
                break;
        }
    }

    /// <summary>
    /// Plays index 2 for item slot i only while that slot's UnLockBtn shows the expected sprite
    /// name. Paths use the same slot mapping as Change1InsetCoin, one level deeper under
    /// UnLockImgBG, and out-of-range values do nothing.
    /// </summary>
    public void Change2Project(int i)
    {
        switch (i)
        {
            case 1:
                // Example: i = 1 reads ItemBG/UnLockImgBG/UnLockBtn. A null sprite on that Image
                // throws here.
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Image>().sprite.name == "项目解锁按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            case 2:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (1)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Image>().sprite.name == "项目解锁按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            case 3:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (2)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Image>().sprite.name == "项目解锁按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            case 4:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (3)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Image>().sprite.name == "项目解锁按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            case 5:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (4)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Image>().sprite.name == "项目解锁按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            case 6:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (5)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Image>().sprite.name == "项目解锁按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            case 7:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (6)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Image>().sprite.name == "项目解锁按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            case 8:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (7)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Image>().sprite.name == "项目解锁按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            case 9:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (8)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Image>().sprite.name == "项目解锁按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            case 10:
                if (Canvas.transform.Find("MiddlePanel").Find("ItemPanelBG").Find("ItemPanel").Find("ItemBG (9)").Find("UnLockImgBG").Find("UnLockBtn").GetComponent<Image>().sprite.name == "项目解锁按钮亮")
                {
                    backmusic.GetComponent<BackMusic>().Music(2);
                }
                break;
            // Unmatched slot numbers end here without a sound and without an error.
            default:
                break;
        }
    }
}
