/*
 * Drives the startup loading screen. Update fades in the second loading panel over 50 frames, and
 * once the fade counter reaches 50 it queues PlayGame every frame; the init flag lets only the
 * first call proceed. PlayGame runs Launch.Init, then loads the Main scene dependencies, the Main
 * scene asset and finally the scene, feeding each stage into the progress bar. When the scene
 * finishes loading, the component sends "MainScenceLoaded" and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RenreVo.core.AssetManagement;
using UnityEngine.SceneManagement;
using valsano.Core;
using System.IO;

/// <summary>
/// 游戏啟動加载界面
/// </summary>
public class Loading : MonoBehaviour {

    public Text LogText;
    // 第二个加载界面
    public GameObject loading2;
    public RectTransform LoadImageRT;
    public RectTransform LoadImageBGTR;

    public Text LoadText;

    float fadeNum1 = 0;
    /// <summary>
    /// Frame counter for the fade: it rises by one per frame up to 50 and gates the start of
    /// PlayGame.
    /// </summary>
    float fadeNum2 = 0;

    public GameObject test;
    private bool init;

    // 加载进度中的随机文本
    public string[] LoadingString2 = {
        "装逼时刻即开启！",
        "嘤嘤嘤，正在加载中哦",
        "马上马上，再等几秒钟就加载好了~",
        "等待期间又烧了好多钱！",
        "掐指一算，就快好了！",
        "别着急 看看是你花钱快还是加载快！",
    };

    /// <summary>
    /// 设置加载进度条
    /// </summary>
    /// <param name="progress"></param>
    public void SetLoadProgress(float progress) {
        // progress is a 0-to-1 fraction of the background width, so 0.5 on a 600-wide background
        // gives a fill 300 wide; height is unchanged.
        LoadImageRT.sizeDelta = new Vector2(progress * LoadImageBGTR.rect.width, LoadImageRT.sizeDelta.y);
    }


    private void Awake() {
        // Keeps the component alive through the Main scene load so the sceneLoaded handler can
        // still run.
        DontDestroyOnLoad(this);

        LoadImageBGTR.gameObject.SetActive(false);
    }

    // 下一个加载文本
    IEnumerator nextLoadText() {
        // Random.Range with int arguments excludes the upper bound, so every index is valid. The
        // coroutine restarts itself every 3.5 seconds while this object lives.
        int random = Random.Range(0, LoadingString2.Length);
        LoadText.text = LoadingString2[random];
        yield return new WaitForSeconds(3.5f);
        StartCoroutine(nextLoadText());
    }

    void Start() {
        // 文件路径
        string path = Path.Combine(Application.persistentDataPath, "temp");
        // 判断文件是否存在
        if (File.Exists(path)) {
            // 存在
            StartCoroutine(this.nextLoadText());
        }
        else {
            // 不存在
            File.Create(path);
            Debug.Log("玩家第一次运行程序");
        }
    }

    void Update() {
        LoadingTwo();
        if (fadeNum2 >= 100) {
            loading2.SetActive(false);
        }
        if (fadeNum2 >= 50) {
            StartCoroutine(play());
        }

    }

    public void LoadingTwo() {
        loading2.SetActive(true);
        if (fadeNum2 <= 49) {
            // Alpha is (1 + fadeNum2) / 50, rising from 0.02 on the first frame to 1.0 at fadeNum2
            // = 49.
            loading2.transform.Find("Back2").GetComponent<Image>().color = new Color(1, 1, 1, (1f + fadeNum2) / 50f);
            loading2.transform.Find("Mid").GetComponent<Image>().color = new Color(1, 1, 1, (1f + fadeNum2) / 50f);
            loading2.transform.Find("Top").GetComponent<Image>().color = new Color(1, 1, 1, (1f + fadeNum2) / 50f);
            loading2.transform.Find("Bottom").GetComponent<Image>().color = new Color(1, 1, 1, (1f + fadeNum2) / 50f);
            loading2.transform.Find("Mid/Text").GetComponent<Text>().color = new Color(0, 0, 0, (1f + fadeNum2) / 50f);
            loading2.transform.Find("Mid/Img").GetComponent<Image>().color = new Color(1, 1, 1, (1f + fadeNum2) / 50f);
            fadeNum2 += 1;
        }
    }


    IEnumerator play() {
        yield return new WaitForEndOfFrame();
        PlayGame();
    }

    public void PlayGame() {
        // Update starts play every frame once the fade is done, so this flag is what limits
        // loading to a single pass.
        if (init) {
            return;
        }
        if (!init) {
            init = true;
        }

        Debug.Log("loading完成");
        this.LoadImageBGTR.gameObject.SetActive(true);
        LoadImageRT.sizeDelta = new Vector2(0, LoadImageRT.sizeDelta.y);

        Launch.Init(() => {
            Debug.Log("玩家数据初始化完成！");

            // 加载Main动态场景
            BaseMediator.loadSceneDepedencies((isdone, progress, error) => {
                if (isdone) {
                    if (string.IsNullOrEmpty(error)) {
                        AssetManagement.LoadAssetAsync("Assets/ks/Scene/Main.unity", (ar) => {
                            if (ar.isDone) {
                                if (string.IsNullOrEmpty(ar.Error)) {
                                    var b = ar.Get<AssetBundle>("Main");
                                    StartCoroutine(loadScene("Main", (p) => {
                                        // The scene load fills the last fifteenth of the bar: p =
                                        // 0.5 gives 14.5 / 15, about 0.97.
                                        SetLoadProgress((14 + p) / (float)15);
                                    }));

                                    SceneManager.sceneLoaded += SceneManager_sceneLoaded;
                                }
                                else {
                                    Debug.LogError("加载 Main场景 失败：" + ar.Error + " url: " + ar.URL);
                                }
                            }
                        });
                    }
                    else {
                        Debug.LogError("Main场景依赖加载失败！error:" + error);
                    }

                    return;
                }
                // Dependency progress maps onto 7/15 to 13/15 of the bar; progress 0.5 gives (7 +
                // 3) / 15, about 0.67.
                SetLoadProgress((7 + 6 * progress) / (float)15);
            });
        });
    }

    IEnumerator loadScene(string name, System.Action<float> action) {
        AsyncOperation op = SceneManager.LoadSceneAsync(name);
        op.allowSceneActivation = true;
        while (!op.isDone) {
            // Reports op.progress each frame, then 1 once loading is done.
            action?.Invoke(op.progress);
            yield return null;
        }

        action?.Invoke(1);
    }

    private void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1) {
        MainCommand.Send("MainScenceLoaded");

        // Unsubscribing before Destroy stops the static event from calling into a destroyed
        // component on later scene loads. Destroy(this) removes only this component, not its
        // GameObject.
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;

        Destroy(this);
    }
}
