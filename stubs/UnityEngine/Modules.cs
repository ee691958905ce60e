// Stand-in for the UnityEngine.Events, SceneManagement and Networking modules.
// Scenes the repository does not hold load on a later frame and raise sceneLoaded, keeping the objects already
// loaded; asset-bundle requests complete on a later frame with a placeholder bundle.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        protected readonly List<UnityAction> listeners = new List<UnityAction>();

        public void RemoveAllListeners() => listeners.Clear();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveListener(UnityAction call) => listeners.Remove(call);

        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            op.onDone = () => sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
            Host.AddOperation(op);
            return op;
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        internal string url;
        internal AssetBundle bundle;

        public string error { get; internal set; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            // No download takes place: error is never set and the bundle is named from the URL's
            // file name alone, whereas Unity fetches the bundle and reports a failed request in
            // error.
            op.onDone = () => bundle = new AssetBundle { name = Path.GetFileName(url) };
            Host.AddOperation(op);
            return op;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public static class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string uri) => new UnityWebRequest { url = uri };
    }

    public static class DownloadHandlerAssetBundle
    {
        public static AssetBundle GetContent(UnityWebRequest www) => www.bundle;
    }
}
