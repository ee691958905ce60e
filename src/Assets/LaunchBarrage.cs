/*
 * Spawns scrolling comment labels at random heights. LaunchBarrageAll schedules one spawn from
 * each of two label templates, each after its own random delay. Each spawn first rewrites both
 * templates' text with random lines, then clones its template under BarrageGarbage and destroys
 * the clone after 8 seconds.
 */
using UnityEngine;

public class LaunchBarrage : MonoBehaviour
{
    string[] PublicBarrage = new string[]
    {
        "*******（用户被管理员禁言）", "我来啦！", "不错", "哈哈哈哈哈", "！！！！！！", "？？？？？？", "有人吗？", "喜欢的老铁关注走一波！", "支持主播！",
        "关注了关注了", "超管警告", "hhhhhhh", "2333333", "这谁顶得住啊", "老板大气"
    };

    string[] AnchorBarrage1 = new string[]
    {
        "爱了爱了", "主播真好看！", "承包主播盛世美颜！", "主播我老婆", "可以点歌吗？", "主播唱歌真好听！", "主播的微笑由我来守护！", "主播注意休息哦",
        "马提莫我爱你！", "我耳朵怀孕了！主播要对我负责！", "AWSL", "我可以！", "我又可以了", "我好了"
    };

    //发射弹幕，按随机时间各发射一发
    float tempNumF;
    public UnityEngine.GameObject Barrage1;
    public UnityEngine.GameObject Barrage2;

    public UnityEngine.GameObject BarrageGarbage;
    public UnityEngine.GameObject LiveImg;

    //执行着发射一发弹幕的方法
    public void LaunchBarrageAll()
    {
        // Random.value is in [0, 1], so each delay falls between 0.1 and 5.1 seconds, and the two
        // spawns can land in either order.
        tempNumF = 0.1f + Random.value * 5;
        Invoke("LaunchBarrage1", tempNumF);
        tempNumF = 0.1f + Random.value * 5;
        Invoke("LaunchBarrage2", tempNumF);
    }

    public void LaunchBarrage1()
    {
        // The template's text is changed before cloning so the new clone carries the freshly
        // picked line.
        ChangeBarrageMessage();
        // x is fixed at 2800 and y lands within 250 of BarrageGarbage's y, e.g. a parent y of 600
        // gives 350 to 850.
        GameObject BarrageSeedfortesting = UnityEngine.Object.Instantiate(Barrage1,
            new Vector3(2800, BarrageGarbage.transform.position.y - 250 + Random.Range(0f, 500f), 0),
            Quaternion.identity, BarrageGarbage.transform);
        // Activating the clone makes it show even if the template object is inactive.
        BarrageSeedfortesting.SetActive(true);
        UnityEngine.Object.Destroy(BarrageSeedfortesting, 8);
    }

    public void LaunchBarrage2()
    {
        ChangeBarrageMessage();
        GameObject BarrageSeedfortesting = UnityEngine.Object.Instantiate(Barrage2,
            new Vector3(2800, BarrageGarbage.transform.position.y - 250 + Random.Range(0f, 500f), 0),
            Quaternion.identity, BarrageGarbage.transform);
        BarrageSeedfortesting.SetActive(true);
        UnityEngine.Object.Destroy(BarrageSeedfortesting, 8);
    }

    //切换弹幕随机俩种弹幕中的一条替换显示出来
    public void ChangeBarrageMessage()
    {
        int index = Random.Range(1, PublicBarrage.Length);
        Barrage1.transform.GetComponent<UnityEngine.UI.Text>().text = PublicBarrage[index];
        index = Random.Range(1, AnchorBarrage1.Length);
        Barrage2.transform.GetComponent<UnityEngine.UI.Text>().text = AnchorBarrage1[index];
    }
}
