/*
 * Renders one title row: name and threshold text, plus a highlight sprite only on the row flagged
 * as the player's. The highlight is loaded asynchronously on first need and cached in the Sprite
 * field. Until that load finishes, the image keeps its previous sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPanelTitleScrollItemUI : MonoBehaviour
{
    public Image NowImage;


    public Text TitleNameText;
    public Text CoinText;

    Sprite Sprite;

    private void Start()
    {
    }

    public void ItemUpdateData(PlayerPanelTitleData titleData)//数据更新
    {
        if (titleData.isPlayerSelf)//显示为你
        {
            if (Sprite == null)
            {
                RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync(
            "Assets/ks/Resources/Texture/PlayInfo",
            (ar) =>
            {
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        NowImage.sprite = ar.Get<Sprite>(
            "个人信息称号选中");
                        Sprite = ar.Get<Sprite>(
            "个人信息称号选中");
                    }
                }
            });
            }
            else
            {
                NowImage.sprite = Sprite;
            }
        }
        else
        {
            // Rows are reused across updates, so the sprite is cleared to remove a highlight left
            // from an earlier title.
            NowImage.sprite = null;
        }

        TitleNameText.text = titleData.title;
        CoinText.text = titleData.coin.ToViewString();
    }
}
