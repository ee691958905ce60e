/*
 * Fills a film-making screen at startup. It sets names and loads portraits for five main and
 * eleven support members, then shows three randomly chosen movies with a name, an introduction,
 * two type labels and a poster each. Start writes the name texts at once, leaves every sprite to a
 * LoadAssetAsync callback, and then calls SetMovie. SetMovie stores a non-repeating draw from
 * GetRandomSequence2 in AnyMovie, which the poster callbacks read later. It also copies costs
 * computed by a PlayMovieMain component on the same GameObject into button and actor labels.
 * Children are found by path strings, so renaming objects in the hierarchy breaks these lookups.
 */
using RenreVo.core.AssetManagement;
using UnityEngine;
using UnityEngine.UI;


public class PlayMovieLoad : MonoBehaviour
{
    public GameObject MainContent;
    public GameObject SupportContent;
    public GameObject Scenario;
    /// <summary>
    /// Filled by SetMovie with a shuffled order of the indices 0 to 11. Entries 0 to 2 pick the
    /// shown movies, and entries 3 to 5 pick their second type labels.
    /// </summary>
    public int[] AnyMovie;


    public string[] MainName = { "凤姐", "51烦", "安吉拉daddy", "黄小明", "欧阳NANA" };
    public string[] MainType1 = { "喜剧", "恐怖", "丧尸" };
    public string[] MainType2 = { "科幻", "冒险" };
    public string[] MainType3 = { "爱情", "古装", "文艺" };
    public string[] MainType4 = { "动作", "犯罪" };
    public string[] MainType5 = { "音乐", "动画" };
    public string[] SupportName = { "王小锤", "顾理", "小当家", "冯大缸", "唛兜", "旱泥拔", "大聪明", "冰雪女王", "钢筋侠", "朱一蛋", "了不起的盖瓷比" };


    /// <summary>
    /// MovieType, MovieName and MovieIntroduction are parallel: one index from AnyMovie selects the
    /// matching entry in each. All three need twelve entries because that index can reach 11.
    /// </summary>
    public string[] MovieType = { "喜剧", "动作", "爱情", "恐怖", "科幻", "冒险", "古装", "文艺", "犯罪", "丧尸", "音乐", "动画" };
    public string[] MovieName = { "西瓜市首富", "碟中碟中碟", "少年的我", "物业凶0", "阿芬达", "飞猪环游记", "狼牙榜", "小食代", "神探吓洛克", "生化微鸡", "哀乐之城", "疯狂动物城" };
    public string[] MovieIntroduction = {
        "王大鱼阴差阳错获得了一个继承遗产的资格，但想要继承遗产，必须接受考验，要在一个月内赚取1个亿？！",
        "战略忽悠局得知他们的特工中出了一个叛徒，准备将最新机密出卖给外国组织。局座必须在那之前提前将机密曝光！",
        "学渣陈年遭遇学霸霸凌，为其强行补习，已成为了一名学霸，变成自己最讨厌的样子后她也开始霸凌其他学渣…",
        "几名物业管理员吐槽了某偶像后，在七天内相继失踪，此次事件引起一名记者的关注，她发现这件事和某个粉丝群有关…",
        "地球上的美年达产量过低，美年达供应严重不足，贪婪的商人把目光聚焦到了外星球，却发现外星球上只有芬达没有美年达。",
        "老人曾经与老伴约定去旅行，却因为生活奔波一直未能成行，直到一款叫做飞猪的软件出现……",
        "七万将士出征抗击敌军，遭奸佞陷害含冤埋骨梅岭。少帅林叔历经削骨易容之痛化身眉长叔，回京后将朝堂搅得风起云涌，最后成功为家族平反。",
        "同一直播间朝夕相处的四个女吃播，看似亲如姐妹却貌合神离，在看似平静的直播间里相继发生着让人措手不及的故事……",
        "大侦探吓洛克与好友花生陆续经历了离奇各种案件。每一个案件看似独立，其实都有着联系…",
        "一场实验失败导致一种病毒急速扩散，感染的人会变成鸡，一但被他们啄伤或被抓伤就会立即感染变成鸡…",
        "两个追求梦想的抬棺人在这座城市里遇见彼此，在唱唱跳跳中坠入了爱河，在经历了一系列挫折、分歧后，他们彼此鼓励对方不要放弃梦想。",
        "小兔的狐狸男友在订婚前夜突然逃婚，为了找到这个负心汉小兔成为了一名警察。"
    };

    // Start is called before the first frame update
    private void Start()
    {
        // The counter 1 to 5 matches the MemberN child names and MainName[i-1], so MainName needs
        // at least five entries.
        for (int i = 1; i <= 5; i++)
        {
            string url = $"Assets/Resources/Textures/MakeFilms/2";
            // Copies the loop counter for the callback. A for-loop variable is shared across
            // iterations, so capturing i directly could make every callback see the final value.
            int r = i;
            AssetManagement.LoadAssetAsync(url, ar =>
            {
                if (ar.isDone == false)
                {
                    Debug.Log("正在加载 Assets/Resources/Textures/MakeFilms/2/ url=" + ar.URL);
                }
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        // The sprite name is "Main" plus the member number, so member 3 gets
                        // "Main3".
                        var asset = ar.Get<Sprite>("Main" + @r);
                        MainContent.transform.Find("Member" + @r).transform.Find("FigureImg").gameObject.transform.GetComponent<Image>().sprite = asset;
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Resources/Textures/MakeFilms/2/ 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });


            // The name text is set right away, whether or not the portrait load later succeeds.
            MainContent.transform.Find("Member" + i).transform.Find("DownPanel/Name").gameObject.transform.GetComponent<Text>().text = MainName[i-1];
        }

        // The eleven support members match the eleven SupportName entries and the Member1 to
        // Member11 children.
        for (int i = 1; i <= 11; i++)
        {
          
            string url = $"Assets/Resources/Textures/败家天团/人物";
            int r = i;
            AssetManagement.LoadAssetAsync(url, ar =>
            {
                if (ar.isDone == false)
                {
                    Debug.Log("正在加载 Assets/Resources/Textures/败家天团/ url=" + ar.URL);
                }
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        Debug.Log("加载 Assets/Resources/Textures/败家天团/ 成功！");
                        var asset = ar.Get<Sprite>(@r.ToString());
                        // Member 9 shows the sprite named "111" instead of "9".
                        if (r == 9)
                        {
                            asset = ar.Get<Sprite>(111.ToString());
                        }
                        SupportContent.transform.Find("Member" + @r).transform.Find("Back/FigureImg").gameObject.transform.GetComponent<Image>().sprite = asset;
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Resources/Textures/败家天团/ 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });
            SupportContent.transform.Find("Member" + i).transform.Find("DownPanel/Name").gameObject.transform.GetComponent<Text>().text = SupportName[i - 1];
        }

        SetMovie();
    }


    public void SetMovie()
    {
        // Drawing twelve of twelve gives a full permutation, so none of the six indices read below
        // repeat.
        AnyMovie = GetRandomSequence2(12, 12);

        for (int k = 1; k <= 3; k++)
        {
            Scenario.transform.Find("Movie" + k + "/MovieIntroduction/Text").gameObject.transform.GetComponent<Text>().text = MovieIntroduction[AnyMovie[k - 1]];
            Scenario.transform.Find("MovieDetail" + k + "/MovieIntroduction/Text").gameObject.transform.GetComponent<Text>().text = MovieIntroduction[AnyMovie[k - 1]];
            Scenario.transform.Find("Movie" + k + "/MovieName").gameObject.transform.GetComponent<Text>().text = MovieName[AnyMovie[k - 1]];
            Scenario.transform.Find("MovieDetail" + k + "/MovieName").gameObject.transform.GetComponent<Text>().text = MovieName[AnyMovie[k - 1]];
            Scenario.transform.Find("Movie" + k + "/MovieType1/Text").gameObject.transform.GetComponent<Text>().text =MovieType[AnyMovie[k - 1]];
            // The second type uses AnyMovie[k+2], which covers entries 3 to 5. Because the
            // permutation has no repeats, it never equals the first type label of the same movie
            // or of the other two movies.
            Scenario.transform.Find("Movie" + k + "/MovieType2/Text").gameObject.transform.GetComponent<Text>().text = MovieType[AnyMovie[k + 2]];
            Scenario.transform.Find("MovieDetail" + k + "/MovieType1/Text").gameObject.transform.GetComponent<Text>().text = MovieType[AnyMovie[k - 1]];
            Scenario.transform.Find("MovieDetail" + k + "/MovieType2/Text").gameObject.transform.GetComponent<Text>().text = MovieType[AnyMovie[k + 2]];

            
            string url = $"Assets/Resources/Textures/MakeFilms";
            // Copies k for the closure. The callback reads the AnyMovie field when it fires, so if
            // SetMovie runs again before a load completes, the poster follows the newer draw.
            int r =k;
            AssetManagement.LoadAssetAsync(url, ar =>
            {
                if (ar.isDone)
                {
                    if (string.IsNullOrEmpty(ar.Error))
                    {
                        // Sprites are numbered from 1, so AnyMovie[0] = 4 loads the sprite "5".
                        var asset = ar.Get<Sprite>((1+ AnyMovie[r - 1]).ToString());
                        Scenario.transform.Find("Movie" + r + "/MovieImg").gameObject.transform.GetComponent<Image>().sprite = asset;
                    }
                    else
                    {
                        Debug.LogError("加载 Assets/Resources/Textures/MakeFilms/ 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });

            // MovieCost must run before Moive1Cost to Moive3Cost are read on the next lines.
            transform.GetComponent<PlayMovieMain>().MovieCost();
            transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie1/ChooseButton/Text2").GetComponent<Text>().text = transform.GetComponent<PlayMovieMain>().Moive1Cost.ToViewString();
            transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie2/ChooseButton/Text2").GetComponent<Text>().text = transform.GetComponent<PlayMovieMain>().Moive2Cost.ToViewString();
            transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie3/ChooseButton/Text2").GetComponent<Text>().text = transform.GetComponent<PlayMovieMain>().Moive3Cost.ToViewString();

            // Each detail button copies the label written just above, so these lines must stay
            // after the three cost assignments.
            transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail1/ChooseButton/Text2").GetComponent<Text>().text = transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie1/ChooseButton/Text2").GetComponent<Text>().text;
            transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail2/ChooseButton/Text2").GetComponent<Text>().text = transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie2/ChooseButton/Text2").GetComponent<Text>().text;
            transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/MovieDetail3/ChooseButton/Text2").GetComponent<Text>().text = transform.Find("PlayMovie/ChoosePlay/ChoosePlayPanel/MiddlePanel/Movie3/ChooseButton/Text2").GetComponent<Text>().text;




            // ActorCost must run before the five MainActorNCost values are read into the Cost
            // labels.
            transform.GetComponent<PlayMovieMain>().ActorCost();
            transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member1/DownPanel/Cost").GetComponent<Text>().text = transform.GetComponent<PlayMovieMain>().MainActor1Cost.ToViewString();
            transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member2/DownPanel/Cost").GetComponent<Text>().text = transform.GetComponent<PlayMovieMain>().MainActor2Cost.ToViewString();
            transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member3/DownPanel/Cost").GetComponent<Text>().text = transform.GetComponent<PlayMovieMain>().MainActor3Cost.ToViewString();
            transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member4/DownPanel/Cost").GetComponent<Text>().text = transform.GetComponent<PlayMovieMain>().MainActor4Cost.ToViewString();
            transform.Find("PlayMovie/ChooseActors/ChooseActorsPanel/MiddlePanel/MainActorList/List/Content/Member5/DownPanel/Cost").GetComponent<Text>().text = transform.GetComponent<PlayMovieMain>().MainActor5Cost.ToViewString();
        }

    }
    //不重复随机(指定数量)
    /// <summary>
    /// 不重复随机(指定数量)
    /// </summary>
    /// <param name="total">总数</param>
    /// <param name="n">要指定的随机数量</param>
    /// <returns>返回n个不重复的随机数组</returns>
    public int[] GetRandomSequence2(int total, int n)
    {
        //先创建一个数组 【0,1，2,3,.......total-1】
        int[] srcArray = new int[total];
        //再建一个数组用于保存随机数
        int[] disArray = new int[n];
        // srcArray starts as 0 to total-1, for example [0,1,2,3] when total is 4.
        for (int i = 0; i < total; i++)
        {
            srcArray[i] = i;
        }



        //临界值
        int criticalVal = total - 1;
        // This is a partial Fisher–Yates shuffle. Trace with total 4 and n 2: index 1 picks 1 and
        // the array becomes [0,3,2,3]; then index 1 picks 3, returning [1,3]. n must not exceed
        // total, or criticalVal goes negative and srcArray[criticalVal] throws.
        for (int i = 0; i < n; i++)
        {
            //生成随机数，随机数的范围应为[ 0 , total-1 ]
            int index = UnityEngine.Random.Range(0, criticalVal + 1);
            disArray[i] = srcArray[index];
            // Moves the last unpicked value into the used slot, so entries 0 to criticalVal-1 are
            // then exactly the values not yet drawn.
            srcArray[index] = srcArray[criticalVal];
            criticalVal--;
        }
        // The result holds n distinct values from 0 to total-1; with n 0 it is empty.
        return disArray;
    }
}
