/*
 * Drives one invest option row. UpdateData stores the option and the player, loads the shop icon
 * and builds the label. It then enables the button only if CurrentBurnedMoney and BaiJiaMoney both
 * reach the cost, and picks the lit or grey sprite to match. A click greys and disables the
 * button, then sends the invest, sound and tip commands. Start sets the background sprite and
 * hooks up the click.
 */
using valsano.Core;
using RenreVo.core.AssetManagement;
using UnityEngine;
using UnityEngine.UI;

public class InverstPanelItem : MonoBehaviour
{
    public Button InvestButton;
    public Image ItemImg;
    public Text InfoText;
    public Text CoinText;

    /// <summary>
    /// Set only in UpdateData, and a click sends it, so UpdateData must run before the button can
    /// be used.
    /// </summary>
    public InverstData InverstData;
    public PlayerInfo PlayerInfo;
    public bool CanInverst;

    private void Start()
    {
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/投资", (ar) =>
        {
            if (ar.isDone && string.IsNullOrEmpty(ar.Error))
            {
                this.GetComponent<Image>().sprite = ar.Get<Sprite>("描述底");
            }
        });
        InvestButton.onClick.AddListener(InverstButtonClicked);
    }

    public void InverstButtonClicked()
    {
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/投资", (ar) =>
        {
            if (!ar.isDone)
            {
                Debug.Log("正在加载 撒币冷却 url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    Debug.Log("加载  撒币冷却 成功！");
                    InvestButton.image.sprite = ar.Get<Sprite>("投资按钮灰");

                }
                else
                {
                    Debug.LogError("加载 撒币冷却 失败：" + ar.Error + " url: " + ar.URL);
                }
            }
        });

        // The button is disabled at once, while the grey sprite arrives only when the load
        // finishes.
        InvestButton.enabled = false;
        Debug.Log("点击了投资：" + InfoText.text);
        MainCommand.Send("InvestPanel_InvestButton_Clicked", InverstData);
        MainCommand.Send("点击音效2");
        MainCommand.Send("TipsPanel_ShowTextTips", "投资回报："+InfoText.text);
    }


    public void UpdateData(InverstData inverstData, PlayerInfo playerInfo)
    {
        this.PlayerInfo = playerInfo;
        this.InverstData = inverstData;

        // Copied to a local so the icon callback uses the shop ID from this call.
        int id = inverstData.ShopID;

        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/目标/目标提示", (ar) =>
        {
            if (ar.isDone && string.IsNullOrEmpty(ar.Error))
            {
                this.ItemImg.sprite = ar.Get<Sprite>("目标图标" + id);
            }
        });

        string shopName = string.Empty;
        // ID 11 gets a fixed label; any other ID is looked up in CurrentShopDataDic, so it must
        // have an entry there.
        if (inverstData.ShopID == 11)
        {
            shopName = "全体";
        }
        else
        {
            shopName = this.PlayerInfo.CurrentShopDataDic[inverstData.ShopID].Name;
        }

        // Example: shop name A with buffer 3 gives "A利润×3".
        this.InfoText.text = shopName+ "利润×" + inverstData.buffer;

        this.CoinText.text = this.InverstData.CoinLargeValue.ToViewString();

        CanInverst = false;
        // Example: a cost of 500 with burned money 600 but BaiJiaMoney 400 leaves CanInverst
        // false.
        if (this.PlayerInfo.CurrentBurnedMoney >= this.InverstData.CoinLargeValue && this.PlayerInfo.BaiJiaMoney >= this.InverstData.CoinLargeValue)
        {
            CanInverst = true;
        }
        string imgNameStr = CanInverst == true ? "投资按钮亮" : "投资按钮灰";

        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/投资", (ar) =>
        {
            if (ar.isDone && string.IsNullOrEmpty(ar.Error))
            {
                this.InvestButton.image.sprite = ar.Get<Sprite>(imgNameStr);
            }
        });
        // The enabled state changes at once, and the sprite changes later when the load callback
        // runs.
        this.InvestButton.enabled = CanInverst;
    }
}
