/*
 * Fills one achievement entry in a panel from a SuccessEffortPanelData record and the player's
 * PlayerInfo. Start loads the progress bar sprites once, and UpdateData sets the background, logo,
 * texts, bonus line and progress bar. Sprites come through LoadAssetAsync callbacks, so images may
 * change after UpdateData returns, while texts and the bar width change at once. Until progress
 * reaches 1 the logo is drawn black and the progress text shows counts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Its Image and Text fields are set in the Inspector and are used directly, with no null checks.
/// </summary>
public class SuccessEffortPanelItem : MonoBehaviour
{
    public Image BGImage;
    public Text TitleText;
    public Image LogoImage;
    public Text DescText;
    public Image ProgressBGImage;
    public Image ProgressImage;
    public Text ProgressText;
    public Text BufferText;


    /// <summary>
    /// Kept from the last UpdateData call and read there for the ranking and burned-money progress
    /// texts.
    /// </summary>
    private PlayerInfo _playerInfo;

    void Start()
    {
        RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync("Assets/Resources/Textures/SuccessEffort", ar =>
        {
            if (!ar.isDone)
            {
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    // This needs the object to have at least four children, with child 3 having a
                    // child of its own; the sprites go to child 3 and its first child.
                    transform.GetChild(3).GetComponent<Image>().sprite = ar.Get<Sprite>("jindu");
                    transform.GetChild(3).GetChild(0).GetComponent<Image>().sprite = ar.Get<Sprite>("jindu-1");
                }
                else
                {
                    // 资源加载失败
                }
            }
        });
    }


    /// <summary>
    /// Each call sets every text and the bar width, but a background or logo load only starts when
    /// the current sprite's name differs from the wanted one.
    /// </summary>
    public void UpdateData(PlayerInfo playerInfo, SuccessEffortPanelData data)
    {
        _playerInfo = playerInfo;

        // 背景图
        string bgimageName = "jiangz";
        // Any type other than the three listed keeps the default "jiangz".
        switch (data.type)
        {
            case "奖牌": bgimageName = "jiangp";break;
            case "奖杯": bgimageName = "jiangb"; break;
            case "战利品": bgimageName = "zhanlip"; break;
        }
        // If the names already match, no load starts, so calling this again for the same type
        // costs nothing.
        if (BGImage.sprite == null || BGImage.sprite.name != bgimageName)
        {
            RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync("Assets/Resources/Textures/SuccessEffort", ar =>
                {
                    if (!ar.isDone)
                    {
                        UnityEngine.Debug.Log("正在加载 " + bgimageName + " url=" + ar.URL);
                    }
                    if (ar.isDone)
                    {
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            // 资源已加载
                            BGImage.sprite = ar.Get<Sprite>(bgimageName);
                        }
                        else
                        {
                            // 资源加载失败
                            UnityEngine.Debug.LogError("加载 " + bgimageName + " 失败：" + ar.Error + " url: " + ar.URL);
                        }
                    }
                });
        }
        // 标题文本
        TitleText.text = data.title;
        // 描述文本
        DescText.text = data.desc;
        // logo
        if (LogoImage.sprite == null || LogoImage.sprite.name != data.id.ToString())
        {
            // Ids above 311 map to a sprite number in the 排行榜/战利品 folder, for example 405 gives 26
            // - 5 = 21, while other ids use their own number in SuccessEffort/图标.
            int showId = data.id > 311 ? 26 - (data.id-400) : data.id;
            if (data.id > 311)
            {
                RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync("Assets/Resources/Textures/排行榜/战利品", ar =>
                {
                    if (!ar.isDone)
                    {
                        UnityEngine.Debug.Log("正在加载 " + showId + " url=" + ar.URL);
                    }
                    if (ar.isDone)
                    {
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            // 资源已加载
                            LogoImage.sprite = ar.Get<Sprite>(showId.ToString());
                            LogoImage.SetNativeSize();
                        }
                        else
                        {
                            // 资源加载失败
                            UnityEngine.Debug.LogError("加载 " + showId + " 失败：" + ar.Error + " url: " + ar.URL);
                        }
                    }
                });
            }
            else
            {
                RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync("Assets/Resources/Textures/SuccessEffort/图标", ar =>
                    {
                        if (!ar.isDone)
                        {
                            UnityEngine.Debug.Log("正在加载 " + showId + " url=" + ar.URL);
                        }
                        if (ar.isDone)
                        {
                            if (string.IsNullOrEmpty(ar.Error))
                            {
                                // 资源已加载
                                LogoImage.sprite = ar.Get<Sprite>(showId.ToString());
                                LogoImage.SetNativeSize();
                            }
                            else
                            {
                                // 资源加载失败
                                UnityEngine.Debug.LogError("加载 " + showId + " 失败：" + ar.Error + " url: " + ar.URL);
                            }
                        }
                    });
            }
        }
        // Only the "奖杯" type puts the logo at y = 60; every other type uses y = 39, and x stays as
        // it is.
        if (data.type == "奖杯")
        {
            LogoImage.rectTransform.anchoredPosition = new Vector2(LogoImage.rectTransform.anchoredPosition.x, 60);
        }
        else
        {
            LogoImage.rectTransform.anchoredPosition = new Vector2(LogoImage.rectTransform.anchoredPosition.x, 39);
        }
        // This sizes the logo to the sprite it has now; the load callbacks call SetNativeSize
        // again once the new sprite is set.
        LogoImage.SetNativeSize();

        // 加成文本
        string bufferDes = string.Empty;
        // Shop id 11 gets a fixed label instead of a lookup in CurrentShopDataDic.
        if (data.shopID == 11)
        {
            bufferDes = "全体公司" + "价格×" + data.buffer;
        }
        else
        {
            bufferDes = playerInfo.CurrentShopDataDic[data.shopID].Name + "价格×" + data.buffer;
        }
        BufferText.text = bufferDes;
        // 进度
        ProgressImage.rectTransform.sizeDelta = new Vector2(ProgressBGImage.rectTransform.rect.width * data.progress, ProgressImage.rectTransform.sizeDelta.y);
        // Id 310 tracks ranking, so the text shows the player's rank against the target rank.
        if (data.id == 310)
        {
            ProgressText.text = "第" + _playerInfo.Ranking + "名/第" + data.num + "名";

            if (data.progress < 1)
            {
                // An opaque black tint hides the logo's colours while the goal is not met; white
                // shows the sprite as it is.
                LogoImage.color = new Color(0, 0, 0, 1);
            }
            else
            {
                LogoImage.color = new Color(1, 1, 1, 1);
                // When the goal is done, this text replaces the text set above.
                ProgressText.text = "已完成";
            }
        }
        else if (data.id == 102 || data.id == 202 || data.id == 302)
        {
            // Ids 102, 202 and 302 compare cumulative burned money with the target, which is
            // wrapped in a LargeValue so both sides use the same ToViewString format.
            ProgressText.text = _playerInfo.CumulativeBurnedMoney.ToViewString() + "/" + (new valsano.Core.LargeValue(data.num,0)).ToViewString();

            if (data.progress < 1)
            {
                LogoImage.color = new Color(0, 0, 0, 1);
            }
            else
            {
                LogoImage.color = new Color(1, 1, 1, 1);
                ProgressText.text = "已完成";
            }
        }
        else
        {
            // All other ids show the raw current count against the target.
            ProgressText.text = data.currnum+"/"+data.num;

            if (data.progress < 1)
            {
                LogoImage.color = new Color(0, 0,0,1);
            }
            else
            {
                LogoImage.color = new Color(1,1,1,1);
                ProgressText.text = "已完成";
            }
        }
    }
}
