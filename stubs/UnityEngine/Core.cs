// Stand-in for the rest of UnityEngine's core module that the game uses: Debug, Time, Screen, Application,
// PlayerPrefs (a real store in a file of persistentDataPath), Resources (TextAssets from the Resources folders,
// placeholders for prefabs and art), asset bundles, AsyncOperation, art and audio placeholders, JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Debug
    {
        private static readonly object sync = new object();

        private static void Write(string kind, object message)
        {
            lock (sync) Console.Error.WriteLine(kind + message);
        }

        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("[warning] ", message);
        public static void LogError(object message) => Write("[error] ", message);
        public static void LogException(Exception exception) => Write("[exception] ", exception);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Screen size is fixed at 1080 by 1920 whatever the display, unlike Unity's Screen, which
        /// reports the real resolution.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum RuntimePlatform { OSXEditor, LinuxPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath { get; internal set; } = ".";
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    /// <summary>The save: kept in memory and written to PlayerPrefs.json in persistentDataPath at the end of each frame that changed it.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
        private static bool dirty;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Load()
        {
            lock (values)
            {
                values.Clear();
                if (!File.Exists(FilePath)) return;
                var saved = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath));
                foreach (var kv in saved) values[kv.Key] = kv.Value;
            }
        }

        /// <summary>
        /// The whole store is written at the end of any frame that changed it, and again by
        /// Host.Quit, unlike Unity, which writes PlayerPrefs on PlayerPrefs.Save or when the
        /// application quits.
        /// </summary>
        internal static void Flush()
        {
            lock (values)
            {
                if (!dirty) return;
                dirty = false;
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
            }
        }

        private static void Set(string key, JsonElement value)
        {
            lock (values)
            {
                values[key] = value;
                dirty = true;
            }
        }

        public static int GetInt(string key) => GetInt(key, 0);

        public static int GetInt(string key, int defaultValue)
        {
            lock (values) return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            lock (values) return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }

        public static void SetInt(string key, int value) => Set(key, JsonSerializer.SerializeToElement(value));

        public static void SetString(string key, string value) => Set(key, JsonSerializer.SerializeToElement(value));
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
    }

    public class Texture : Object
    {
        public int width { get; internal set; } = 100;
        public int height { get; internal set; } = 100;
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture { }

    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }

    public class Sprite : Object
    {
        private Texture2D _texture;
        public Texture2D texture => _texture ??= new Texture2D { name = name };
    }

    public class Shader : Object
    {
        /// <summary>
        /// Returns a new shader for any name, unlike Unity's Shader.Find, which gives null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds a blank clip plays for.</summary>
        public float length => 1f;
    }

    /// <summary>Keeps what is set on it and plays nothing; a clip counts as playing for its length.</summary>
    public class AudioSource : Behaviour
    {
        private bool playing;
        private float startedAt;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;

        public bool isPlaying => playing && clip != null && (loop || Time.time - startedAt < clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop() => playing = false;

        public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
    }

    public class Animator : Behaviour { }

    public class ParticleSystem : Component
    {
        public void Emit(int count) { }
    }

    public class Camera : Behaviour
    {
        private static Camera _main;
        /// <summary>
        /// Makes a camera object on first read when there is none, unlike Unity, which gives null
        /// when no camera is tagged MainCamera; ScreenToWorldPoint returns its input unprojected.
        /// </summary>
        public static Camera main => _main ??= new GameObject("Main Camera", false, true).AddComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Input
    {
        public static Vector3 mousePosition => Vector3.zero;
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json with IncludeFields writes public fields and public properties and skips
        /// private [SerializeField] fields, unlike Unity's JsonUtility, which serializes public and
        /// [SerializeField] fields and no properties.
        /// </summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className) { }

        public T GetStatic<T>(string fieldName) => default;

        public void Call(string methodName, params object[] args) { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>Completes on a later frame than the one that started it.</summary>
    public class AsyncOperation
    {
        internal int startFrame;
        internal Action onDone;

        public bool isDone { get; private set; }
        public float progress { get; private set; }
        public bool allowSceneActivation { get; set; } = true;

        /// <summary>Called each frame after the start frame; true when done.</summary>
        internal bool Advance()
        {
            if (!allowSceneActivation)
            {
                progress = 0.9f;
                return false;
            }
            progress = 1f;
            isDone = true;
            onDone?.Invoke();
            return true;
        }
    }

    public static class Resources
    {
        private static readonly string[] textExtensions = { ".txt", ".csv", ".xml", ".json", ".bytes", ".html", ".htm", ".yaml" };
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Where the game's Resources folders are copied with the build (RESOURCES_DIR names another copy).</summary>
        internal static string Root => Environment.GetEnvironmentVariable("RESOURCES_DIR") ?? Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static TextAsset LoadText(string path)
        {
            foreach (string ext in textExtensions)
            {
                string file = Path.Combine(Root, path + ext);
                if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return null;
        }

        public static Object Load(string path) => (Object)LoadText(path) ?? Load(path, typeof(GameObject));

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>
        /// A non-text type always gets a cached placeholder named after the file, never null,
        /// unlike Unity's Resources.Load, which gives null for a path with no asset; text is read
        /// again from disk on each call.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(TextAsset)) return LoadText(path);
            string key = systemTypeInstance.Name + ":" + path;
            lock (loaded)
            {
                if (!loaded.TryGetValue(key, out Object asset))
                {
                    asset = Placeholder(systemTypeInstance, Path.GetFileName(path));
                    loaded[key] = asset;
                }
                return asset;
            }
        }

        /// <summary>A placeholder asset: a prefab (an empty placeholder object outside the scene) or blank art.</summary>
        internal static Object Placeholder(Type type, string name)
        {
            if (type == typeof(GameObject)) return new GameObject(name, true, true);
            if (type == typeof(TextAsset)) return LoadText(name);
            return Host.Art(type, name);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            Host.AddOperation(op);
            return op;
        }
    }

    /// <summary>A placeholder bundle: every asset asked of it is a placeholder named after it.</summary>
    public class AssetBundle : Object
    {
        private readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public T LoadAsset<T>(string name) where T : Object
        {
            string key = typeof(T).Name + ":" + name;
            if (!assets.TryGetValue(key, out Object asset))
            {
                asset = typeof(T) == typeof(TextAsset) ? FindText(name) : Resources.Placeholder(typeof(T), name);
                assets[key] = asset;
            }
            return (T)asset;
        }

        private static TextAsset FindText(string name)
        {
            if (!Directory.Exists(Resources.Root)) return null;
            foreach (string file in Directory.EnumerateFiles(Resources.Root, Path.GetFileName(name) + ".*", SearchOption.AllDirectories))
            {
                string relative = Path.GetRelativePath(Resources.Root, file);
                return Resources.LoadText(Path.ChangeExtension(relative, null));
            }
            return null;
        }

        /// <summary>
        /// Names only assets already asked for through LoadAsset, unlike Unity, which lists every
        /// asset in the bundle.
        /// </summary>
        public string[] GetAllAssetNames()
        {
            var names = new List<string>();
            foreach (Object o in assets.Values)
            {
                if (o != null) names.Add(o.name);
            }
            return names.ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects) => assets.Clear();
    }
}
