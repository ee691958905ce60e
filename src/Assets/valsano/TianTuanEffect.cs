/*
 * Keeps the levels of a roster of figures, saves them to PlayerPrefs, mirrors them into the shared
 * PlayerInfo and draws them in the BaiJiaTianTuan panel. UpdateData must supply PlayerInfo before
 * Start runs, because Start and TianTuanUpDate read it. Start fills in names and shops, then
 * either restores saved levels or resets every level to 1 and saves. It then copies 11 levels into
 * PlayerInfo, starts a once-a-second day check and redraws. UpLevel raises one figure, shows the
 * gain card, redraws, saves and broadcasts the list; level 1 means not yet recruited.
 */
using System;
using System.Collections.Generic;
using RenreVo.core.AssetManagement;
using valsano;
using valsano.Core;
using UnityEngine;
using UnityEngine.UI;

public class TianTuanEffect : MonoBehaviour
{
    /// <summary>
    /// When true, Start restores from PlayerPrefs; when false, it resets all levels, lastDay and
    /// AdTimes and overwrites the saved values.
    /// </summary>
    public bool sssave;
    /// <summary>
    /// Day of the month seen by reDay; 0 matches no real day, so the first check after a reset
    /// always refreshes AdTimes.
    /// </summary>
    public int lastDay;
    private GameObject GainClone;
    private Image FigureImg;
    /// <summary>
    /// Entry i is drawn in UI object "Member" + (i + 1) and uses the sprite named i + 1; Start and
    /// UpLevel index up to entry 10, so at least 11 entries are needed.
    /// </summary>
    public List<Figure> figureList = new List<Figure>();
    public int AdTimes = 3; //广告剩余次数
    private PlayerInfo _playerInfo;

    private void Awake()
    {
    }

    public void UpdateData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;
    }

    private void Start()
    {
        Load();
        if (sssave)
        {
            ReadSave();
        }
        else
        {
            for (int i = 0; i < figureList.Count; i++)
            {
                figureList[i].Level = 1;
            }

            lastDay = 0;
            AdTimes = 3;
            // Saving at once makes the reset values replace anything saved before.
            Save();
        }

        // Copies figures 1 to 11 into PlayerInfo, so both figureList and BaijiaTianTuanLevel need
        // at least 11 slots.
        for (int j = 1; j <= 11; j++)
        {
            _playerInfo.BaijiaTianTuanLevel[j - 1] = figureList[j - 1].Level;
        }

        InvokeRepeating("reDay", 1f, 1f);
        TianTuanUpDate();
    }

    public void Save()
    {
        for (int i = 0; i < figureList.Count; i++)
        {
            // Levels are stored as strings under Level0, Level1 and so on, the keys ReadSave
            // parses.
            PlayerPrefs.SetString("Level" + i, figureList[i].Level.ToString());
        }

        PlayerPrefs.SetString("lastDay", lastDay.ToString());
        PlayerPrefs.SetString("AdTimes", AdTimes.ToString());
    }

    public void ReadSave()
    {
        for (int i = 0; i < figureList.Count; i++)
        {
            // Missing keys fall back to level 1, day 0 and 3 ad uses; a stored value that is not
            // an integer makes int.Parse throw.
            figureList[i].Level = int.Parse(PlayerPrefs.GetString("Level" + i, "1"));
        }

        lastDay = int.Parse(PlayerPrefs.GetString("lastDay", "0"));
        AdTimes = int.Parse(PlayerPrefs.GetString("AdTimes", "3"));
    }

    /// <summary>
    /// figureNumber is 1-based (1 to 11); other values raise no level, but GainUpdate still reads
    /// figureList[figureNumber - 1]. Type 0 is the ad path and spends one ad use. Example:
    /// UpLevel(3, 0) with 3 uses left stores 2, raises figure 3 from level 1 to 2, and the panel
    /// then shows level 1 and a 100% bonus.
    /// </summary>
    public void UpLevel(int figureNumber, int type)
    {
        if (type == 0)
        {
            _playerInfo.BaijiaTianTuanButtonAdTimes--;
            PlayerPrefs.SetInt("BaijiaTianTuanButtonAdTimes", _playerInfo.BaijiaTianTuanButtonAdTimes);
        }

        // Each case raises figureList[n - 1] and copies the new level into the same slot of
        // PlayerInfo.
        switch (figureNumber)
        {
            case 1:
                figureList[0].Level++;
                _playerInfo.BaijiaTianTuanLevel[0] = figureList[0].Level;
                break;
            case 2:
                figureList[1].Level++;
                _playerInfo.BaijiaTianTuanLevel[1] = figureList[1].Level;
                break;
            case 3:
                figureList[2].Level++;
                _playerInfo.BaijiaTianTuanLevel[2] = figureList[2].Level;
                break;
            case 4:
                figureList[3].Level++;
                _playerInfo.BaijiaTianTuanLevel[3] = figureList[3].Level;
                break;
            case 5:
                figureList[4].Level++;
                _playerInfo.BaijiaTianTuanLevel[4] = figureList[4].Level;
                break;
            case 6:
                figureList[5].Level++;
                _playerInfo.BaijiaTianTuanLevel[5] = figureList[5].Level;
                break;
            case 7:
                figureList[6].Level++;
                _playerInfo.BaijiaTianTuanLevel[6] = figureList[6].Level;
                break;
            case 8:
                figureList[7].Level++;
                _playerInfo.BaijiaTianTuanLevel[7] = figureList[7].Level;
                break;
            case 9:
                figureList[8].Level++;
                _playerInfo.BaijiaTianTuanLevel[8] = figureList[8].Level;
                break;
            case 10:
                figureList[9].Level++;
                _playerInfo.BaijiaTianTuanLevel[9] = figureList[9].Level;
                break;
            case 11:
                figureList[10].Level++;
                _playerInfo.BaijiaTianTuanLevel[10] = figureList[10].Level;
                break;
        }

        // The gain card is set up first, then the panel is redrawn, and the levels are saved
        // before listeners get the updated list.
        GainUpdate(figureNumber);
        TianTuanUpDate();
        Save();
        MainCommand.Send("BaiJiaTianTuanPanel_Upgrade", figureList);
    }

    //初始化败家天团界面
    public void Load()
    {
        // Writes each member's name and shop and starts one async sprite load per member; level
        // and locked look are left to TianTuanUpDate.
        GameObject content = transform.Find("BaiJiaTianTuan").transform.Find("MiddlePanel").transform
            .Find("Display").transform.Find("Content").gameObject; //找到content
        //遍历颠爽名单

        for (int i = 0; i < figureList.Count; i++)
        {
            // j is declared inside the loop so each callback keeps its own member number;
            // capturing i would give every callback the value left after the loop.
            int j = i + 1;

            //修改姓名
            content.transform.Find("Member" + j).transform.Find("Discription").transform.Find("Text1")
                .GetComponent<Text>().text = figureList[i].Name;
            //修改店铺
            content.transform.Find("Member" + j).transform.Find("Discription").transform.Find("Text2")
                .GetComponent<Text>().text = figureList[i].Shop;


            //人物头像
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/败家天团/人物",
                (ar) =>
                {
                    //正在加载
                    if (!ar.isDone)
                    {
                        // The callback checks ar.isDone and only logs until loading has finished.
                        Debug.Log("正在加载 Assets/Resources/Textures/败家天团/ url=" + ar.URL);
                    }
                    else
                    {
                        //加载完毕
                        //判断是否有错误
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            //成功
                            Sprite sprite = ar.Get<Sprite>(j.ToString());

                            // The sprite named after the member number goes into that member's
                            // Figure image.
                            content.transform.Find("Member" + j).transform.Find("Figure").GetComponent<Image>().sprite =
                                sprite;
                        }
                        else
                        {
                            //失败
                            Debug.LogError("加载 Assets/Resources/Textures/败家天团/ 失败：" + ar.Error + " url: " + ar.URL);
                        }
                    }
                }
            );
        }
    }

    //败家天团更新级别和隐藏情况
    public void TianTuanUpDate()
    {
        GameObject content = transform.Find("BaiJiaTianTuan").transform.Find("MiddlePanel").transform
            .Find("Display").transform.Find("Content").gameObject; //找到content

        // Load runs first because it rewrites names and shops; the ??? masking for locked members
        // must come after it.
        Load();
        int num = 0;
        for (int i = 0; i < figureList.Count; i++)
        {
            int j = i + 1;
            // The displayed level is Level - 1, e.g. Level 3 shows 2 and a 200% earnings bonus.
            content.transform.Find("Member" + j).transform.Find("Level").transform.Find("Number").GetComponent<Text>()
                .text = (figureList[i].Level - 1).ToString("f0"); //修改级别
            content.transform.Find("Member" + j).transform.Find("Discription").transform.Find("Text3")
                .GetComponent<Text>().text = "赚钱增加" + 100 * (figureList[i].Level - 1) + "%";
            transform.Find("BaiJiaTianTuan/DownButton/AdButton/Text2").GetComponent<Text>().text =
                "(" + _playerInfo.BaijiaTianTuanButtonAdTimes + "/3)";
            // Level 1 means not recruited: the figure is tinted black and all three text lines
            // become ???, and the tint keeps it dark even after its sprite arrives.
            if (figureList[i].Level == 1)
            {
                //隐藏
                content.transform.Find("Member" + j).gameObject.SetActive(true);
                content.transform.Find("Member" + j).transform.Find("Figure").transform
                    .GetComponent<Image>().color = new Color(0, 0, 0, 1);
                content.transform.Find("Member" + j).transform.Find("Discription/Text1").transform
                    .GetComponent<Text>().text = "???";
                content.transform.Find("Member" + j).transform.Find("Discription/Text2").transform
                    .GetComponent<Text>().text = "???";
                content.transform.Find("Member" + j).transform.Find("Discription/Text3").transform
                    .GetComponent<Text>().text = "???";
            }
            else
            {
                num++;
                //显示
                content.transform.Find("Member" + j).gameObject.SetActive(true);

                content.transform.Find("Member" + j).transform.Find("Figure").transform
                    .GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }

            //修改“已招募 x 人”
            transform.Find("BaiJiaTianTuan/TopPanel/Logo/Text").transform.GetComponent<Text>().text =
                "已招募" + num.ToString("f0") + "人";
            MainCommand.Send("BaiJiaTianTuanPanel_SetBaiJiaTianTuanNumber", num);
        }
    }

    /// <summary>
    /// Counts members above level 1 and sizes the grid at two per row: height is (1 + num / 2) ×
    /// 500 with integer division, e.g. 5 recruited gives 1500 and none gives 500.
    /// </summary>
    public void SetGridHeight()
    {
        GridLayoutGroup gridpanel = transform.Find("BaiJiaTianTuan").transform.Find("MiddlePanel").transform
            .Find("Display").transform.Find("Content").GetComponent<GridLayoutGroup>();
        int num = 0;
        float Gheight = 0f;
        for (int i = 0; i < figureList.Count; i++)
        {
            if (figureList[i].Level > 1)
            {
                num++;
            }
        }

        Gheight = (1 + (num / 2)) * 500;
        gridpanel.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Gheight);
        transform.Find("BaiJiaTianTuan/TopPanel/Logo/Text").transform.GetComponent<Text>().text = "已招募" + num + "人";
        // Also writes the count into the player panel reached through
        // GameManager.instanceGameManager.
        GameManager.instanceGameManager.playerPanel.transform.Find("InformationImg").transform.Find("BaijiaText").transform.
            Find("Text").GetComponent<Text>().text = num.ToString("f0");
    }

    /// <summary>
    /// Compares only the day of the month; when it differs from lastDay, it records the day and
    /// restores AdTimes to 3, kept in memory until the next Save.
    /// </summary>
    public void reDay()
    {
        if (System.DateTime.Now.Day != lastDay)
        {
            lastDay = System.DateTime.Now.Day;
            AdTimes = 3;
        }
    }

    /// <summary>
    /// figureNumber is 1-based. Shop and name are set at once, while the portrait stays hidden
    /// until its sprite loads; only a successful load shows the portrait and the Gain card.
    /// </summary>
    public void GainUpdate(int figureNumber) //接收招募Icon传来的m
    {
        GameObject Gain = transform.Find("BaiJiaTianTuan").transform.Find("Gain").gameObject;
        if (FigureImg == null)
        {
            FigureImg = Gain.transform.Find("FigureImg").transform.GetComponent<Image>();
        }

        FigureImg.gameObject.SetActive(false);
        //修改图片
        AssetManagement.LoadAssetAsync("Assets/Resources/Textures/败家天团/人物",
            (ar) =>
            {
                //正在加载
                if (!ar.isDone)
                {
                    Debug.Log("正在加载 Assets/Resources/Textures/败家天团/ url=" + ar.URL);
                }
                else
                {
                    //加载完毕
                    //判断是否有错误
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        //成功
                        Sprite sprite = ar.Get<Sprite>(figureNumber.ToString());
                        FigureImg.sprite = sprite;
                        FigureImg.gameObject.SetActive(true);
                        Gain.SetActive(true);
                    }
                    else
                    {
                        //失败
                        Debug.LogError("加载 Assets/Resources/Textures/败家天团/ 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            }
        );

        //修改卡牌店铺
        Gain.transform.Find("Text").transform.Find("Text1").transform.GetComponent<Text>().text =
            figureList[figureNumber - 1].Shop;
        //修改卡牌姓名
        Gain.transform.Find("Title").transform.Find("Text").transform.GetComponent<Text>().text =
            figureList[figureNumber - 1].Name;
    }

    /// <summary>
    /// Hides the gain card and shows the current black card count from PlayerInfo.
    /// </summary>
    public void CloseGain()
    {
        GameObject Gain = transform.Find("BaiJiaTianTuan").transform.Find("Gain").gameObject;
        Gain.SetActive(false);
        transform.Find("BaiJiaTianTuan/TopPanel/Kuang/BlackCard").transform.GetComponent<Text>().text =
            _playerInfo.HeiKaNumber.ToString("f0");
    }
}
