/*
 * Shows scrolling comments over a movie. LaunchBarrageAll first writes a random line into the Text
 * of each of the three barrage templates, chosen by movie and lead actor number, then schedules
 * one launch of each template at a random delay. Each launch clones its template under
 * BarrageGarbage, activates the clone and destroys it eight seconds later. The text is copied when
 * the clone is made, so a second LaunchBarrageAll before the pending launches fire changes what
 * they show.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaunchBarrageMovie : MonoBehaviour    //射击弹幕
{
    public GameObject Barrage1;   //新加入的逻辑处理  效果有现成的  通过判断数值来发射固定的弹幕类型（即预制体）   1表示不喜欢，2表示刺激，3表示喜欢
    public GameObject Barrage2;
    public GameObject Barrage3;
    public GameObject BarrageGarbage;

    /// <summary>
    /// Shared lines for Barrage1, used whatever movie or actor was picked.
    /// </summary>
    string[] PublicBarrage = new string[] { "退钱！赶紧退钱！", "666，这片要火啊！", "看到一半就走了，导演洗钱的吧！", "这片子绝了！编剧太牛了啊哈哈哈哈！", "从头睡到尾，感谢导演治好了我的失眠！", "近几年看过的最棒的电影", "我看了个什么东西？", "下次带朋友再来刷一遍！", "重金求一双没看过这部电影的眼睛", "这片子太上头了！", "和忘记带电影票没法看这部电影的朋友比，显然我是更值得可怜的。", "导演NB！" };
    string[] AnchorBarrage1 = new string[] { "爱了爱了", "主播真好看！", "承包主播盛世美颜！", "主播我老婆", "可以点歌吗？", "主播唱歌真好听！", "主播的微笑由我来守护！", "主播注意休息哦", "马提莫我爱你！", "我耳朵怀孕了！主播要对我负责！", "AWSL", "我可以！", "我又可以了", "我好了" };
                                
    /// <summary>
    /// Movie1 to Movie12 feed Barrage2 by MovieNum; in each pair the first line is critical and the
    /// second praising, and either is drawn with even odds.
    /// </summary>
    string[] Movie1 = new string[] { "这么老的梗要玩多少年?", "谢谢，有被笑到。" };//我不服啊 大反派

    string[] Movie2 = new string[] { "我奶奶跳的广场舞都比你有力！", "拳拳到肉，很刺激。" };//铁拳

    string[] Movie3 = new string[] { "看完之后当场和男朋友分手，再也不相信爱情了。", "看完之后我又相信爱情了！" };//爱情少女

    string[] Movie4 = new string[] { "是挺吓人的，吓的我当场尿裤子了，差评。", "国产恐怖片都是烂片的魔咒终于被打破了！" };//东南西北几

    string[] Movie5 = new string[] { "特效也太烂了。", "特效拉满，很有未来感。" };//我是第一名

    string[] Movie6 = new string[] { "喜羊羊与灰太狼的故事都比这刺激。", "太过瘾了！肾上腺素狂飙！" };//速度与激情19

    string[] Movie7 = new string[] { "古装剧拍成这样，金庸的棺材板要压不住了。", "中国风还是最经典的。" };//一味跪舔

    string[] Movie8 = new string[] { "这么矫情，你咋不去拍小时代呢。", "虽然没看懂，但是还是很感人。" };//无敌破坏王

    string[] Movie9 = new string[] { "反派这动机就尼玛离谱！", "从头到尾全是反转，很烧脑！" };//聊天记录

    string[] Movie10 = new string[] { "这僵尸妆画的也太出戏了，一点都不吓人。", "印象深刻，睡前一闭眼就是丧尸的形象。" };//我们与僵尸

    string[] Movie11 = new string[] { "片子烂就先不说了，先把这作曲的给我枪毙一会。", "神曲频出！被洗脑了！" };//碰瓷耀西

    string[] Movie12 = new string[] { "我和我的小学生侄子都觉得幼稚。", "真有趣，老少皆宜的一部电影。" };//哈明嗨卡

    /// <summary>
    /// MainActor1 to MainActor5 feed Barrage3 by MainActorNum in the same two-line form.
    /// </summary>
    string[] MainActor1 = new string[] { "你不要过来啊！", "我摊牌了，我是凤姐颜粉。" };
    string[] MainActor2 = new string[] { "你看这个电影他又长又烂，skrskr", "梅格泥集合！烦烦我爱你！！" };
    string[] MainActor3 = new string[] { "angela daddy拍戏又抠图，没意思！", "daddy这颜，太能打了！" };
    string[] MainActor4 = new string[] { "我不要你觉得不好看，我要我觉得不好看。", "教主好man，爱了爱了。" };
    string[] MainActor5 = new string[] { "蚂蚁竞走十年了，NANA的演技还是那么烂！", "我们那比真是太有才了" };

    /// <summary>
    /// MovieNum and MainActorNum are 1-based and pick the Movie and MainActor arrays above.
    /// </summary>
    public void LaunchBarrageAll(int MovieNum, int MainActorNum)   //传入经过点击的数据
    {
        ChangeBarrageMessage(MovieNum, MainActorNum);
        // Random.value is inclusive at both ends, so sec1 lies in 0.1 to 5.1 seconds and sec2 and
        // sec3 in 0.5 to 5.5; the three launches fire in no fixed order.
        float sec1 = 0.1f + 5f * Random.value;       //Random.value调用为0-1   Range里int是0-29   float是0-1 前闭 后开
        // Invoke finds the method by its name string, so renaming LaunchBarrage1 to 3 stops these
        // launches without a compile error.
        Invoke("LaunchBarrage1", sec1);

        float sec2 = 0.5f + 5 * Random.value;       //至于为什么是5是因为电影的长度是轮播的四次 和随机值不会超出上一个结束 大概是这样
        Invoke("LaunchBarrage2", sec2);

        float sec3 = 0.5f + 5 * Random.value;       //至于为什么是5是因为电影的长度是轮播的四次 和随机值不会超出上一个结束 大概是这样
        Invoke("LaunchBarrage3", sec3);
    }

    public void LaunchBarrage1()
    {
        // Position is in world space: x is fixed at 2500 and y falls between 150 below and 130
        // above BarrageGarbage, e.g. a roll of 140 gives its y minus 10.
        GameObject Barrage = Instantiate(Barrage1, new Vector3(2500, BarrageGarbage.transform.position.y - 150 + Random.Range(0f, 280f), 0), Quaternion.identity, BarrageGarbage.transform);
        // The clone is activated explicitly, so the template itself can stay inactive in the
        // scene.
        Barrage.SetActive(true);

        // Destroy with a delay removes the clone after 8 seconds even if nothing else does.
        Destroy(Barrage, 8);     //抢在弹幕自我毁灭前摧毁  //反正毁灭过程没干了 杀了也没事
    }

    public void LaunchBarrage2()
    {
        // Clones Barrage2, the movie-specific line, the same way.
        GameObject Barrage = Instantiate(Barrage2, new Vector3(2500, BarrageGarbage.transform.position.y - 150 + Random.Range(0f, 280f), 0), Quaternion.identity, BarrageGarbage.transform);
        Barrage.SetActive(true);

        Destroy(Barrage, 8);     //抢在弹幕自我毁灭前摧毁  //反正毁灭过程没干了 杀了也没事
    }

    public void LaunchBarrage3()
    {
        // Clones Barrage3, the actor-specific line.
        GameObject Barrage = Instantiate(Barrage3, new Vector3(2500, BarrageGarbage.transform.position.y - 150 + Random.Range(0f, 280f), 0), Quaternion.identity, BarrageGarbage.transform);
        Barrage.SetActive(true);

        Destroy(Barrage, 8);     //抢在弹幕自我毁灭前摧毁  //反正毁灭过程没干了 杀了也没事
    }

    public void ChangeBarrageMessage(int  MovieNum, int MainActorNum)
    {
        int GetArrNum = Random.Range(1, PublicBarrage.Length);
        Barrage1.transform.GetComponent<Text>().text = PublicBarrage[GetArrNum];

        // A MovieNum outside 1 to 12 matches no case and leaves Barrage2 with the text from the
        // previous call.
        switch (MovieNum)
        {
            case 1:
                // Random.Range with ints excludes the upper bound, so for the two-entry arrays the
                // index is 0 or 1.
                GetArrNum = Random.Range(0, Movie1.Length);
                Barrage2.transform.GetComponent<Text>().text = Movie1[GetArrNum];
                break;
            case 2:
                GetArrNum = Random.Range(0, Movie2.Length);
                Barrage2.transform.GetComponent<Text>().text = Movie2[GetArrNum];
                break;
            case 3:
                GetArrNum = Random.Range(0, Movie3.Length);
                Barrage2.transform.GetComponent<Text>().text = Movie3[GetArrNum];
                break;
            case 4:
                GetArrNum = Random.Range(0, Movie4.Length);
                Barrage2.transform.GetComponent<Text>().text = Movie4[GetArrNum];
                break;
            case 5:
                GetArrNum = Random.Range(0, Movie5.Length);
                Barrage2.transform.GetComponent<Text>().text = Movie5[GetArrNum];
                break;
            case 6:
                GetArrNum = Random.Range(0, Movie6.Length);
                Barrage2.transform.GetComponent<Text>().text = Movie6[GetArrNum];
                break;
            case 7:
                GetArrNum = Random.Range(0, Movie7.Length);
                Barrage2.transform.GetComponent<Text>().text = Movie7[GetArrNum];
                break;
            case 8:
                GetArrNum = Random.Range(0, Movie8.Length);
                Barrage2.transform.GetComponent<Text>().text = Movie8[GetArrNum];
                break;
            case 9:
                GetArrNum = Random.Range(0, Movie9.Length);
                Barrage2.transform.GetComponent<Text>().text = Movie9[GetArrNum];
                break;
            case 10:
                GetArrNum = Random.Range(0, Movie10.Length);
                Barrage2.transform.GetComponent<Text>().text = Movie10[GetArrNum];
                break;
            case 11:
                GetArrNum = Random.Range(0, Movie11.Length);
                Barrage2.transform.GetComponent<Text>().text = Movie11[GetArrNum];
                break;
            case 12:
                GetArrNum = Random.Range(0, Movie12.Length);
                Barrage2.transform.GetComponent<Text>().text = Movie12[GetArrNum];
                break;
        }

        // Likewise an actor number outside 1 to 5 leaves Barrage3's text unchanged.
        switch (MainActorNum)
        {
            case 1:
                GetArrNum = Random.Range(0, MainActor1.Length);
                Barrage3.transform.GetComponent<Text>().text = MainActor1[GetArrNum];
                break;
            case 2:
                GetArrNum = Random.Range(0, MainActor2.Length);
                Barrage3.transform.GetComponent<Text>().text = MainActor2[GetArrNum];
                break;
            case 3:
                GetArrNum = Random.Range(0, MainActor3.Length);
                Barrage3.transform.GetComponent<Text>().text = MainActor3[GetArrNum];
                break;
            case 4:
                GetArrNum = Random.Range(0, MainActor4.Length);
                Barrage3.transform.GetComponent<Text>().text = MainActor4[GetArrNum];
                break;
            case 5:
                GetArrNum = Random.Range(0, MainActor5.Length);
                Barrage3.transform.GetComponent<Text>().text = MainActor5[GetArrNum];
                break;
        }
    }
}
