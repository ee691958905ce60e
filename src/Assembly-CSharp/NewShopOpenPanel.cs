/*
 * Shows the new-shop reward popup and pays out the coin amount passed in through UpdateData. There
 * are three claim paths: a plain claim, an ad claim worth ten times the amount, and a second
 * button with no guard. Closing the panel also pays out, unless one of the guarded buttons is
 * already greyed. A button whose sprite carries the grey marker name counts as used. Both guarded
 * buttons swap to GetButtonHuiSprite when clicked, so a later click only sends the cancel cue.
 */
using valsano;
using valsano.Core;
using RenreVo.core.AssetManagement;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NewShopOpenPanel : MonoBehaviour
{
	public Button CloseButton;
	public Image DiImage;
	public Text NewShopNameText;
	public Image SpineDiImage;
	public Text NewShopDescText;
	public Button GetButton;
	public Button GetButton2;
	public Button GetAdsButton;
	public Sprite GetButtonHuiSprite;

	LargeValue _coin;
	// Start is called before the first frame update
	void Start()
	{
		CloseButton.onClick.AddListener(()=>
		{
			if (GetAdsButton.image.sprite.name!= "4字灰" && GetButton.image.sprite.name != "4字灰")
			{
				addMoney();
				MainCommand.Send("金币音效");
				MainCommand.Send("AddMoneyEffectPanel_Open", gameObject.GetComponent<RectTransform>().anchoredPosition);
			}

			MainCommand.Send("NewShopOpenPanel_Close");
		}
		);

		GetAdsButton.onClick.AddListener(() =>
		{

			if (GetAdsButton.image.sprite.name == "4字灰")
			{
				MainCommand.Send("取消");
			}
			else
            {
				// The button is greyed before the ad plays, so the reward comes only from the
				// completion callback, and closing during the ad pays nothing.
				GetAdsButton.image.sprite = GetButtonHuiSprite;

				ADSData data = new ADSData();
				data.ads_type = "视频";
				data.ads_position_type = "新店开张";
				data.ads_position = "新店开张奖励领取";
				data.ads_completedAction = () =>
				{
					print("领取新店开张奖励");

					addMoney(true);
					MainCommand.Send("金币音效");
					MainCommand.Send("AddMoneyEffectPanel_Open", gameObject.GetComponent<RectTransform>().anchoredPosition);

					MainCommand.Send("NewShopOpenPanel_Close_SecondVersion");
				};

				JuLiangSDK.gt_ad_button_click(data.ads_type, data.ads_position_type, data.ads_position);
				MainCommand.Send("ADS_PlayVideo", data);
			}
		}
		);

		GetButton.onClick.AddListener(() =>
		{		
			if (GetButton.image.sprite.name == "4字灰")
			{
				MainCommand.Send("取消");
			}
			else
			{
				GetButton.image.sprite = GetButtonHuiSprite;			
				addMoney();
				MainCommand.Send("金币音效");
				MainCommand.Send("AddMoneyEffectPanel_Open", gameObject.GetComponent<RectTransform>().anchoredPosition);
				MainCommand.Send("NewShopOpenPanel_Close_SecondVersion");
			}
		}
		);

		GetButton2.onClick.AddListener(() =>
		{		
			addMoney();
			MainCommand.Send("金币音效");
			MainCommand.Send("AddMoneyEffectPanel_Open", gameObject.GetComponent<RectTransform>().anchoredPosition);
			MainCommand.Send("NewShopOpenPanel_Close");
		}
		);
	}

	void addMoney(bool isTenGet = false)
	{
		// The ad path passes true. The tenfold amount is built on a new LargeValue made from the
		// cached coin's Value and Multiple.
		LargeValue money = _coin;
		if (isTenGet)
			money = new LargeValue(money.Value, money.Multiple) * 10;

		MainCommand.Send("MiddlePanel_MakeMoney_Money", money);

		//播放获得音效
		MainCommand.Send("金币音效");
		MainCommand.Send("TipsPanel_ShowTextTips", "获得败家币：" + money.ToViewString());
		Debug.Log("金币数：" + _coin + ", 领取的败家币数: " + money);
	}

	public void UpdateData(string name, LargeValue coin, Sprite shopSprite)
	{
		NewShopNameText.text = name;
		// Only the name and coin are stored. addMoney reads _coin, so this must run before any
		// claim.
		_coin = coin;		
	}

}
