/*
 * Gives the member slots under Content a random, non-repeating order of hosts. Each slot's name
 * text is set at once, and its head sprite is set when the asynchronous asset load finishes.
 * ChangeLiveShowMember draws a new order and keeps it in AIOutput. ReadLivesShowMember repaints
 * the slots from that stored order, so AIOutput must be set first.
 */
using RenreVo.core.AssetManagement;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 随机人物脚本
/// </summary>
public class LiveShowRandomMember : MonoBehaviour {
    public GameObject Content;
    private string[] LiveShowMemberName = new string[] { "主播小甲", "主播小乙", "主播小丙", "主播小丁", "主播小戊", "主播小己", "主播小庚", "主播小辛", "主播小壬" };

    public int[] AIOutput;

    /// <summary>
    /// Draws n distinct values from 0..total-1 by moving the last unpicked entry into each picked
    /// spot and shrinking the range. For example, with total=4 and n=2, picking index 1 outputs 1
    /// and leaves [0,3,2,3], and the next pick from 0..2 may output 3. Requires n ≤ total.
    /// </summary>
    public int[] GetRandomSequence2(int total, int n) {
        var source = new int[total];
        var output = new int[n];

        //初始化原始序列
        for (int i = 0; i < total; i++) {
            source[i] = i;
        }

        int end = total - 1;
        for (int i = 0; i < n; i++) {
            int wIdx /*wanted index*/ = Random.Range(0, end + 1);//随机出一个未输出的位置
            output[i] = source[wIdx];

            //已经输出了的就不要后面的位置了，直接把最后一个没有random过的放在这
            source[wIdx] = source[end];
            end--;
        }
        return output;
    }
    /// <summary>
    /// 刷新直播大赛参赛成员
    /// </summary>
    public void ChangeLiveShowMember() {
        // One child of Content is not a member slot, hence childCount-1. Shuffling every slot
        // yields a full permutation, and each value indexes LiveShowMemberName, so more than nine
        // slots would overrun it.
        int[] output = GetRandomSequence2(Content.transform.childCount - 1, Content.transform.childCount - 1);

        for (int i = 0; i < Content.transform.childCount - 1; i++) {
            // i2 is a per-iteration copy, so each async callback sees its own slot; the shared
            // loop variable would have moved on before the load finishes.
            var i2 = i + 1;
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/直播大赛/LiveShowMember", (ar) => {
                if (!ar.isDone) { Debug.Log("正在加载 Assets/Resources/Textures/直播大赛/LiveShowMember url=" + ar.URL); }
                if (ar.isDone) {
                    if (string.IsNullOrEmpty(ar.Error)) {
                        Debug.Log("加载 Assets/Resources/Textures/直播大赛/LiveShowMember 成功！");
                        // Sprites are named from 1, so shuffled value 0 loads sprite "1".
                        var head = ar.Get<Sprite>((1 + output[i2 - 1]).ToString());//读取第i张名单
                        Content.transform.Find("Member" + i2).transform.Find("FigureImg").transform.GetComponent<Image>().sprite = head;
                    }
                    else {
                        Debug.LogError("加载 Assets/Resources/Textures/直播大赛/LiveShowMember 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });

            Content.transform.Find("Member" + i2).transform.Find("Text2").transform.GetComponent<Text>().text = LiveShowMemberName[output[i]];
        }
        AIOutput = output;
    }
    /// <summary>
    /// 读取直播大赛名单
    /// </summary>
    public void ReadLivesShowMember() {
        int[] output = AIOutput;

        for (int i = 0; i < Content.transform.childCount - 1; i++) {
            var i2 = i + 1;
            AssetManagement.LoadAssetAsync("Assets/Resources/Textures/直播大赛/LiveShowMember", (ar) => {
                if (!ar.isDone) { Debug.Log("正在加载 Assets/Resources/Textures/直播大赛/LiveShowMember/ url=" + ar.URL); }
                if (ar.isDone) {
                    if (string.IsNullOrEmpty(ar.Error)) {
                        Debug.Log("加载 Assets/Resources/Textures/直播大赛/LiveShowMember/ 成功！");
                        var head = ar.Get<Sprite>((1 + output[i2 - 1]).ToString());//读取第i张名单
                        Content.transform.Find("Member" + i2).transform.Find("FigureImg").transform.GetComponent<Image>().sprite = head;
                    }
                    else {
                        Debug.LogError("加载 Assets/Resources/Textures/直播大赛/LiveShowMember/ 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });

            Content.transform.Find("Member" + i2).transform.Find("Text2").transform.GetComponent<Text>().text = LiveShowMemberName[output[i]];
        }
    }
}
