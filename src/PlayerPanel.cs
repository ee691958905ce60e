/*
 * Shows the player profile panel and forwards its button presses as named MainCommand messages,
 * leaving the handling to whatever registers them. On start it loads a sprite bundle
 * asynchronously and assigns sprites into fixed child positions of the panel. The mediator pushes
 * data in through PlayerInfoDataUpdate and PlayerInfoUpdateTitleScrollRect. The second of these
 * reuses existing grid rows, instantiates missing ones, resizes the grid to fit and destroys
 * surplus rows. The mediator sets the prefab field before each call, because new rows are cloned
 * from it when the grid is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;
using valsano.Core;
using RenreVo.core.AssetManagement;
using UnityEngine.Events;


public class PlayerPanel : MonoBehaviour
{
    public GameObject CloseBtn;
    public GameObject TitlePanel;
    public GameObject HeadImg;
    public GameObject ChangeBtn;
    public GameObject NameImg;
    public GameObject NameChangeBtn;
    public Text NameText;
    public GameObject InformationImg;

    public GameObject ChangeNamePanel;
    public GameObject SubmitPlayerName;
    public InputField PlayerNameInputField;
    public Button SettingButton;

    public Text CoinText;
    public Text HaiTianText;
    public Text RankingText;
    public Text BaijiaTianTuanText;

    public ScrollRect TitleScrollRect;
    public GridLayoutGroup TitleGridLayoutGroup;

    public GameObject BackDoor;

    public GameObject prefab;

    UnityEngine.Events.UnityAction closeBtnClick;
    UnityEngine.Events.UnityAction changeBtnClick;
    UnityEngine.Events.UnityAction change;
    UnityEngine.Events.UnityAction SubmitPlayerNameClick;

    void Start()
    {
        // The sprite assignments depend on the panel's child order: children 0, 2, 3, 4 and 6 must
        // keep their place and nested children, or sprites land on the wrong images or the lookup
        // fails. A failed or still-running load is ignored, so the images keep their default
        // sprites.
        AssetManagement.LoadAssetAsync(
            "Assets/Resources/Textures/个人信息",
            (ar) =>
            {
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = ar.Get<Sprite>("个人信息图标");
                        transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = ar.Get<Sprite>("个人信息标题");
                        transform.GetChild(3).GetComponent<Image>().sprite = ar.Get<Sprite>("个人信息名字");
                        transform.GetChild(3).GetChild(1).GetComponent<Image>().sprite = ar.Get<Sprite>("个人信息修改名字");
                        transform.GetChild(6).GetChild(0).GetComponent<Image>().sprite = ar.Get<Sprite>("改名");
                        transform.GetChild(2).GetChild(0).GetComponent<Image>().sprite = ar.Get<Sprite>("个人信息替换按钮");
                        transform.GetChild(4).GetComponent<Image>().sprite = ar.Get<Sprite>("个人信息信息面板");

                        TitlePanel.GetComponent<Image>().sprite = ar.Get<Sprite>("个人信息称号面板");

                    }
                }
            });
        closeBtnClick = () =>
        {

            MainCommand.Send("PlayerPanel_Close");//关闭界面
            MainCommand.Send("取消");//播音效
        };

        changeBtnClick = () =>
        {

            MainCommand.Send("PlayerPanel_PalyerHeadImgChange");//改变头像
            MainCommand.Send("确定");//播音效
        };

        change = () =>
        {

            MainCommand.Send("PlayerPanel_OpenChangeNamePanel");//编辑玩家名称面板
            MainCommand.Send("确定");//播音效

        };

        SubmitPlayerNameClick = () =>
        {
            // The typed text is sent unchecked; the mediator's submitPlayerName skips null or
            // empty names but still hides the rename panel.
            MainCommand.Send("PlayerPanel_SubmitPlayerName", PlayerNameInputField.text);//提交名字
            MainCommand.Send("确定");//播音效

            if(PlayerNameInputField.text=="Ixrolor")
            {
                BackDoor.SetActive(true);
                Debug.Log(PlayerNameInputField.text);
            }
        };

        // GetComponent<Button>() fails here if the referenced object has no Button, so each of
        // these fields must point at a button object.
        CloseBtn.GetComponent<Button>().onClick.AddListener(closeBtnClick);

        ChangeBtn.GetComponent<Button>().onClick.AddListener(changeBtnClick);

        NameChangeBtn.GetComponent<Button>().onClick.AddListener(change);

        SubmitPlayerName.GetComponent<Button>().onClick.AddListener(SubmitPlayerNameClick);


        // SettingButton is already typed as Button, so it needs no component lookup.
        SettingButton.onClick.AddListener(() =>
        {
            Debug.Log("设置按钮被点击了");
            MainCommand.Send("SettingPanel_Open");

            MainCommand.Send("确定");
        });
    }

  public void BackDoorAdd()
    {
        MainCommand.Send("PlayInfo_Add_Heika", (ulong)500000000);//后门金钱

        Game_JsonWrite.gameSaveInstance.game_Status.cardBuild = Game_JsonWrite.gameSaveInstance.game_Status.cardBuild + 1000;//后门卡片生成加速
    }

    //数据
    public void PlayerInfoDataUpdate(PlayerInfo _playerInfo)
    {
        NameText.text = _playerInfo.PlayerName;
        // HeadImageIndex indexes HeadSpriteList directly, and the mediator toggles it between 0
        // and 1, so the list needs at least two sprites.
        HeadImg.GetComponent<Image>().sprite = _playerInfo.HeadSpriteList[_playerInfo.HeadImageIndex];
        CoinText.text = _playerInfo.CumulativeBurnedMoney.ToViewString();
        HaiTianText.text = _playerInfo.HaiTianPartyNumber.ToString();
        RankingText.text = _playerInfo.Ranking.ToString();
        BaijiaTianTuanText.text = _playerInfo.BaiJiaTianTuanNumber.ToString();
    }

    public void PlayerInfoUpdateTitleScrollRect(List<PlayerPanelTitleData> _titleList)
    {
        // New rows are cloned from the first existing row when there is one, and from the prefab
        // only when the grid is empty.
        GameObject childPrefab = null;
        if (TitleGridLayoutGroup.transform.childCount == 0)
        {
            childPrefab = prefab;//itme预制件
        }

        else
        {
            childPrefab = TitleGridLayoutGroup.transform.GetChild(0).gameObject;
            //itme预制件
        }

        // The count is captured before the loop so rows created in it are not treated as reusable.
        // For example, with 3 existing rows and 5 titles, rows 0–2 are updated and titleItem3 and
        // titleItem4 are instantiated.
        int currentChildCount = TitleGridLayoutGroup.transform.childCount;

        //gridlayout更新
        for (int i = 0; i < _titleList.Count; i++)
        {
            PlayerPanelTitleScrollItemUI itemUI = null;

            if (i < currentChildCount)
            {
                Transform childTransform = TitleGridLayoutGroup.transform.GetChild(i);
                itemUI = childTransform.GetComponent<PlayerPanelTitleScrollItemUI>();
            }
            else
            {
                GameObject go = GameObject.Instantiate(
                        childPrefab,
                        TitleGridLayoutGroup.transform
                    );

                go.name = "titleItem" + i;
                itemUI = go.GetComponent<PlayerPanelTitleScrollItemUI>();
            }

            itemUI.ItemUpdateData(_titleList[i]);
        }

        // This is the height of a single column of n cells with n−1 gaps between them. With
        // cellSize.y 100, spacing.y 10 and 5 titles it gives 5×100 + 4×10 = 540; the width is left
        // unchanged.
        float height = (TitleGridLayoutGroup.cellSize.y * _titleList.Count) + (TitleGridLayoutGroup.spacing.y * (_titleList.Count - 1));

        RectTransform rectTransform = TitleGridLayoutGroup.GetComponent<RectTransform>();

        rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, height);


        // Surplus rows are removed by index. With 5 existing rows and 3 titles, rows 3 and 4 are
        // collected and destroyed. Destroy takes effect at the end of the frame, so childCount
        // still includes them until then.
        if (currentChildCount > _titleList.Count)
        {
            List<GameObject> childs = new List<GameObject>();

            for (int i = _titleList.Count; i < currentChildCount; i++)
            {
                childs.Add(TitleGridLayoutGroup.transform.GetChild(i).gameObject);
            }

            childs.ForEach(o =>
            {
                GameObject.Destroy(o);
            });
        }
    }
}
