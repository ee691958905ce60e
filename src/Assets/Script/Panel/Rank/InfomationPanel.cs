/*
 * Expanded detail card for one rank entry. It shows the player's head and line and a loot item
 * that can be claimed once. InfomationUpdateData fills the card from a RankData and grows the
 * parent RectTransform by this card's height. OnDestroy shrinks the parent by the same height, so
 * each fill must be matched by one destruction or the parent's height drifts. Claiming marks the
 * shared RankData, notifies by item name and asks the owning list item to refresh its more button.
 */
using valsano.Core;
using UnityEngine;
using UnityEngine.UI;
using RenreVo.core.AssetManagement;

public class InfomationPanel : MonoBehaviour
{
    public Image HeadImage;
    public Text SayText;
    public Text InfomationNameText;
    public Text InfotionContentText;
    public Image InfomationImage;
    public Button GetInfomationButton;
    public Image GetRedTagImage;
    public RankData RankData;
    public RankPanelItemUI PanelItemUI;

    void Start()
    {
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/排行榜", ar =>
        {
            if (!ar.isDone)
                Debug.Log("正在加载 Assets/Resources/Textures/排行榜 url=" + ar.URL);
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    GetComponent<Image>().sprite = ar.Get<Sprite>("排行榜展开背景");
                    // The child paths below depend on the prefab hierarchy.
                    transform.GetChild(0).GetComponent<Image>().sprite = ar.Get<Sprite>("物品di");
                    transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>().sprite = ar.Get<Sprite>("排行榜展开台词");
                    transform.GetChild(0).GetChild(2).GetComponent<Image>().sprite = ar.Get<Sprite>("排行榜物品名字框");
                    transform.GetChild(0).GetChild(3).GetComponent<Image>().sprite = ar.Get<Sprite>("排行榜顶部线");
                    transform.GetChild(0).GetChild(5).GetComponent<Image>().sprite = ar.Get<Sprite>("排行榜领取按钮");
                    transform.GetChild(0).GetChild(5).GetChild(1).GetComponent<Image>().sprite = ar.Get<Sprite>("已领取");
                }
                else
                    Debug.LogError("加载 Assets/Resources/Textures/排行榜 失败：" + ar.Error + " url: " + ar.URL);
            }
        });
        GetInfomationButton.onClick.AddListener(() =>
        {
            // The button component is disabled rather than hidden, and the claimed tag appears.
            GetRedTagImage.gameObject.SetActive(true);
            GetInfomationButton.enabled = false;
            //修改该物品的状态为Get
            RankData.isGet = true;
            MainCommand.Send("RankPanel_Infomation_GetButton_Clicked", RankData.itemName);
            PanelItemUI.ChangeMoreButtonStatus();
            MainCommand.Send("点击音效2");
        });
    }
    public void InfomationUpdateData(RankData rankData)
    {
        RankData = rankData;
        HeadImage.sprite = RankData.PlayerHeadSprite;
        var trans = HeadImage.GetComponent<RectTransform>();
        // The width keeps the texture's aspect ratio at the current height. For example, a 200x100
        // texture at height 80 gives a width of 160.
        var width = (float)HeadImage.sprite.texture.width / HeadImage.sprite.texture.height * trans.rect.height;
        trans.sizeDelta = new Vector2(width, trans.rect.height);
        SayText.text = RankData.say;
        InfomationNameText.text = RankData.itemName;
        InfotionContentText.text = RankData.itemSay;
        // The item id is copied into a local so the callback logs and loads the id from this call.
        var Num = RankData.itemNum;
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/排行榜/战利品", ar =>
        {
            if (!ar.isDone)
                Debug.Log("正在加载 战利品" + Num + " url=" + ar.URL);
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    InfomationImage.sprite = ar.Get<Sprite>(Num.ToString());
                }
                else
                    Debug.LogError("加载 战利品" + Num + " 失败：" + ar.Error + " url: " + ar.URL);
            }
        });
        //表示是父类，设置高度
        var parent = transform.parent.GetComponent<RectTransform>();
        // Every call adds the height again, so filling the same card twice grows the parent twice.
        parent.sizeDelta = new Vector2(parent.sizeDelta.x, parent.sizeDelta.y + GetComponent<RectTransform>().rect.height);
        //更新完成之后的按钮状态
        if (RankData.isGet == false)
        {
            GetInfomationButton.enabled = true;
            GetRedTagImage.gameObject.SetActive(false);
        }
        else
        {
            GetInfomationButton.enabled = false;
            GetRedTagImage.gameObject.SetActive(true);
        }
    }
    public void SetGetInfoButton(bool enabled)
    {
        // This hides the whole button object, which is separate from the enabled flag used for
        // claiming.
        GetInfomationButton.gameObject.SetActive(enabled);
    }
    private void OnDestroy()
    {
        //表示是父类，设置高度
        var parent = transform.parent.GetComponent<RectTransform>();
        // Reverses the height added in InfomationUpdateData.
        parent.sizeDelta = new Vector2(parent.sizeDelta.x, parent.sizeDelta.y - GetComponent<RectTransform>().rect.height);
    }
}
