/*
 * Loads Unity asset bundles from the streaming-assets folder and keeps one request per asset path.
 * LoadAssetAsync turns a path into a bundle file name and URL. It then creates an
 * AssetRequestAsync, whose constructor starts a UnityWebRequest coroutine on the AssetManagement
 * singleton, and stores the request in a static dictionary. Later calls for the same path reuse
 * that request and poll it every frame through whilei. LoadDepedencies loads several paths and
 * folds their progress into one value. Unload drops the cache entry and unloads the bundle once
 * its request has finished.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace RenreVo.core.AssetManagement 
{
    public class AssetManagement : MonoBehaviour
    {
        const string AssetBundles = "AssetBundles";

        protected const string NAME = "AssetManagement";

        private static AssetManagement _instance;

        /// <summary>
        /// Lazily creates a GameObject carrying this component when none exists; AddComponent runs
        /// Awake, which sets _instance to the same component before the assignment here.
        /// </summary>
        public static AssetManagement Instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject(NAME);
                    _instance = go.AddComponent<AssetManagement>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Any instance that wakes replaces the static reference. DontDestroyOnLoad keeps it alive
        /// across scene loads, which matters because every download coroutine runs on it.
        /// </summary>
        private void Awake()
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        #region Asset
        /// <summary>
        /// Keyed by the caller's unconverted path. An entry stays until Unload removes it, so a
        /// path is downloaded only once while its entry exists.
        /// </summary>
        private static Dictionary<string, AssetRequestAsync> assetRequestDic = new Dictionary<string, AssetRequestAsync>();

        /// <summary>
        /// 持续回调加载的资源，直到加载完成
        /// </summary>
        /// <param name="ar"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        static IEnumerator whilei(AssetRequestAsync ar, System.Action<AssetRequestAsync> action)
        {
            // Calls action once per frame while the request is loading, then once more after it
            // completes. Callers therefore see isDone true exactly once, at the end; if the
            // request is already done, action runs only once.
            while (!(ar.isDone))
            {
                action(ar);
                yield return null;
            }
            action(ar);
        }
        /// <summary>
        /// On a cache hit, a fresh coroutine polls the existing request, so each caller gets its
        /// own callbacks. On a miss, the new request reports to action directly from its own
        /// download coroutine.
        /// </summary>
        public static void LoadAssetAsync(string path, System.Action<AssetRequestAsync> action)
        {
            if (assetRequestDic.ContainsKey(path))
            {
                var ar = assetRequestDic[path];
                Main.Instance.StartCoroutine(whilei(ar, action));
            }
            else
            {
                // Builds the bundle file name: backslashes become slashes, each slash becomes a
                // double underscore, the last dot becomes an underscore, and the result is
                // lowercased. For example, "UI\Main/Icon.PNG" becomes "ui__main__icon_png".
                string name = path;
                name = name.Replace('\\', '/');
                name = name.Replace("/", "__");
                int index = name.LastIndexOf('.');
                if (index != -1)
                {
                    name = name.Substring(0, index) + "_" + name.Substring(index + 1);
                }
                name = name.ToLower();

                string url = Path.Combine(Application.streamingAssetsPath, AssetBundles);
                if (Application.platform == RuntimePlatform.Android)
                {
                    url = Path.Combine(url, RuntimePlatform.Android.ToString());
                    Debug.Log("RenreVo: streamingAssetsPath = " + Application.streamingAssetsPath + "\nurl = " + url);
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    url = "file://" + Path.Combine(url, "iOS");
                    Debug.Log("RenreVo: streamingAssetsPath = " + Application.streamingAssetsPath + "\nurl = " + url);
                }
                else
                {
                    url = Path.Combine(url, "Android");
                    if (Application.platform == RuntimePlatform.OSXEditor)
                    {
                        url = "file://" + url;
                    }
                }
                url = Path.Combine(url, name);

                // The request starts downloading inside its constructor, so it is already running
                // when it is cached under the unconverted path.
                AssetRequestAsync ar = new AssetRequestAsync(url, action);
                assetRequestDic[path] = ar;
            }
        }

        /// <summary>
        /// Reports combined progress for all paths through action(done, progress, error). A null
        /// array reports done at once with a message as the error, and an empty array reports done
        /// at once with progress 1.
        /// </summary>
        public static void LoadDepedencies(string[] paths, System.Action<bool, float, string> action)
        {

            if (paths is null)
            {
                action(true, 1f, "传入 `paths` 不能为 null ！");
                return;
            }

            // The counters are floats so the progress division stays fractional. complate fires
            // the final callback only when the count of finished requests reaches the number of
            // paths.
            float length = paths.Length;
            float returnlength = 0;
            string error = null;
            System.Action complate = () =>
            {
                if (returnlength == length)
                {
                    action(true, 1f, error);
                }
            };

            if (length == 0) complate();
            for (int i = 0; i < length; i++)
            {
                LoadAssetAsync(paths[i], (ar) =>
                {
                    if (ar.isDone)
                    {
                        returnlength++;
                        // Error texts from the requests are appended into one string, in the order
                        // the requests finish.
                        error += ar.Error;
                        complate();
                    }
                    else
                    {
                        // Finished requests count as whole shares, plus this request's share
                        // scaled by its progress. With 4 paths, 1 finished and this one at 0.5,
                        // progress is 1/4 + 1/4 * 0.5 = 0.375.
                        action(false, returnlength / length + (1f / length * ar.Progress), null);
                    }
                });
            }
        }

        /// <summary>
        /// Removes the cache entry at once, so a new LoadAssetAsync for the same path starts a
        /// fresh download. It then waits for the old request to finish before unloading its bundle.
        /// </summary>
        public static void Unload(string path)
        {
            if (assetRequestDic.ContainsKey(path))
            {
                var request = assetRequestDic[path];
                assetRequestDic.Remove(path);
                Main.Instance.StartCoroutine(whilei(request, (ar) =>
                {
                    if (ar.isDone)
                    {
                        ar.Unload();
                    }
                }));
            }
        }
        #endregion
    }
    /// <summary>
    /// Wraps one asset-bundle download. Progress, the done flag and the error are refreshed each
    /// frame from the web request, and the loaded bundle is kept for Get and Unload.
    /// </summary>
    public class AssetRequestAsync
    {
        System.Type type;
        string error = null;
        float progress = 0f;
        AssetBundle asset = null;
        bool isdone = false;
        string url;

        /// <summary>
        /// 存储已经加载的对象
        /// </summary>
        Dictionary<string, UnityEngine.Object> loadAssetBundleDic = new Dictionary<string, UnityEngine.Object>();
        /// <summary>
        /// Set as soon as the download coroutine starts, which happens during construction, since
        /// StartCoroutine runs a coroutine up to its first yield.
        /// </summary>
        UnityWebRequestAsyncOperation unityWebRequestAsyncOperation;

        public AssetRequestAsync(string _url, System.Action<AssetRequestAsync> action)
        {
            url = _url;
            // The first lambda copies progress, the done flag and the error from the operation
            // every frame. action is the caller's callback, passed through unchanged.
            AssetManagement.Instance.StartCoroutine(LoadAssetAsync(url, (op) =>
            {
                progress = op.progress;
                isdone = op.isDone;
                error = op.webRequest.error;
            },
                action
            ));
        }
        #region surface
        public float Progress { get => progress; }
        public string Error { get => error; }
        public Object Asset { get => asset; }
        public bool isDone { get => isdone; }
        public string URL { get => url; }

        public bool allowSceneActivation { get => unityWebRequestAsyncOperation.allowSceneActivation; set => unityWebRequestAsyncOperation.allowSceneActivation = value; }
        #endregion

        /// <summary>
        /// Yields, refreshes state, and notifies action only while still loading. The caller
        /// therefore hears about completion once, after the bundle content has been extracted. The
        /// request goes to the url field.
        /// </summary>
        IEnumerator LoadAssetAsync(string path, System.Action<UnityWebRequestAsyncOperation> requestAction, System.Action<AssetRequestAsync> action)
        {
            UnityWebRequest www = UnityWebRequestAssetBundle.GetAssetBundle(url);
            var asyncOp = www.SendWebRequest();
            unityWebRequestAsyncOperation = asyncOp;
            while (!asyncOp.isDone)
            {
                yield return null;
                requestAction(asyncOp);
                if (!asyncOp.isDone)
                {
                    action(this);
                }
            }
            // The bundle is extracted only when the request reported no error; otherwise asset
            // stays null and Get returns null.
            if (string.IsNullOrEmpty(www.error))
            {
                asset = DownloadHandlerAssetBundle.GetContent(www);
            }

            // State is refreshed once more after the loop, so the final callback sees isDone true
            // together with the final error.
            progress = asyncOp.progress;
            isdone = asyncOp.isDone;
            error = asyncOp.webRequest.error;
            action(this);
        }

        /// <summary>
        /// 从已加载的包中取出对象，取出过的对象存入缓存
        /// </summary>
        public T Get<T>(string assetName) where T : Object
        {
            Object obj;
            // A cached object is returned only if it is of type T. Otherwise the bundle is asked
            // again, and the cache entry is overwritten with the new result, even when that result
            // is null.
            if (loadAssetBundleDic.TryGetValue(assetName, out obj) && obj is T)
            {
                return (T)obj;
            }
            if (asset == null)
            {
                return null;
            }
            T t = asset.LoadAsset<T>(assetName);
            loadAssetBundleDic[assetName] = t;
            return t;
        }

        public void Unload()
        {
            if (asset != null)
            {
                // Cache entries are removed using the bundle's asset names. Unload(true) then also
                // destroys objects already loaded from the bundle.
                foreach (var item in asset.GetAllAssetNames())
                {
                    Debug.Log("包中的对象：" + item);
                    if (loadAssetBundleDic.ContainsKey(item))
                        loadAssetBundleDic.Remove(item);
                }
                asset.Unload(true);
            }
        }
    }
}
