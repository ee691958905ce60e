// Stand-in for the Unity engine's player loop: the host program (player/) drives frames through this class.
// It keeps the scene, sends the lifecycle messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy,
// OnApplicationPause, OnApplicationQuit), steps coroutines and Invoke calls, runs what other threads hand to the
// main thread, completes asynchronous operations on a later frame, and makes the placeholder objects that stand
// for scene and prefab content the repository does not hold.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Game time a frame advances (Time.deltaTime).</summary>
        public static float FrameStep = 1f / 30f;

        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<Timed> invokes = new List<Timed>();
        private static readonly List<Timed> destroys = new List<Timed>();
        private static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        private static readonly List<Action> systems = new List<Action>();
        private static readonly ConcurrentQueue<Action> mainThreadQueue = new ConcurrentQueue<Action>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static int mainThreadId = Environment.CurrentManagedThreadId;
        private static bool inEndOfFrame;
        private static int workers;

        internal sealed class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object wait;
            public float resumeAt;
            public int waitFrame;
            public bool waitInEndOfFrame;
            public string methodName;
            public Coroutine handle = new Coroutine();

            public bool Contains(IEnumerator e) => stack.Contains(e);
        }

        private sealed class Timed
        {
            public Object target;
            public string method;
            public float at;
            public float repeat;
        }

        // ---------------------------------------------------------------- the host's part

        /// <summary>Starts the engine: the save folder (Application.persistentDataPath) and the saved PlayerPrefs.</summary>
        public static void Start(string persistentDataPath)
        {
            mainThreadId = Environment.CurrentManagedThreadId;
            Application.persistentDataPath = persistentDataPath;
            System.IO.Directory.CreateDirectory(persistentDataPath);
            PlayerPrefs.Load();
        }

        /// <summary>Makes an object of the start scene: a placeholder root that the host can add components to.</summary>
        public static GameObject CreateSceneObject(string name) => new GameObject(name, true, false);

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            // a frame takes real time while worker threads work, as it would on a device
            if (workers > 0) System.Threading.Thread.Sleep(1);
            Time.frameCount++;
            // Time.deltaTime is always FrameStep and Time.time is the sum of the steps, unlike
            // Unity, where both follow the real clock; the sleep for workers changes neither.
            Time.deltaTime = FrameStep;
            Time.time += FrameStep;
            RunMainThreadQueue();
            // Frame sends Start and Update but never FixedUpdate or LateUpdate, which Unity also
            // calls each frame.
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started && b.awoken && !b.destroyed && b.enabled && b.go.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && !b.destroyed && b.enabled && b.go.activeInHierarchy) Send(b, "Update");
            }
            ResumeRoutines(false);
            RunInvokes();
            for (int i = 0; i < systems.Count; i++) systems[i]();
            foreach (AsyncOperation op in operations.ToArray())
            {
                // An operation finishes on the first frame after its start frame unless
                // allowSceneActivation is false, however much it loads, where Unity takes as long
                // as the load does.
                if (op.startFrame < Time.frameCount && op.Advance()) operations.Remove(op);
            }
            inEndOfFrame = true;
            ResumeRoutines(true);
            inEndOfFrame = false;
            RunDestroys();
            PlayerPrefs.Flush();
        }

        /// <summary>Runs frames for that much game time.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds - FrameStep / 2f;
            do Frame(); while (Time.time < end);
        }

        /// <summary>
        /// Runs frames until nothing the last command set going is pending (work handed to the main thread or to worker
        /// threads, asynchronous operations, Start messages, due destroys, short tweens) for three frames, at most for
        /// that much game time. Coroutines and Update keep the game going meanwhile but are not waited for.
        /// </summary>
        public static void Settle(float maxSeconds)
        {
            float end = Time.time + maxSeconds;
            int quiet = 0;
            do
            {
                Frame();
                quiet = Busy() ? 0 : quiet + 1;
            }
            while (quiet < 3 && Time.time < end);
        }

        private static bool Busy()
        {
            if (!mainThreadQueue.IsEmpty || workers > 0 || operations.Count > 0) return true;
            if (destroys.Any(d => d.at <= Time.time)) return true;
            if (behaviours.Any(b => !b.started && b.awoken && !b.destroyed && b.enabled && b.go.activeInHierarchy)) return true;
            return busySystems.Any(s => s());
        }

        private static readonly List<Func<bool>> busySystems = new List<Func<bool>>();

        /// <summary>Lets an outside library (DOTween) run each frame; busy tells whether it still has short work.</summary>
        public static void AddSystem(Action tick, Func<bool> busy)
        {
            systems.Add(tick);
            busySystems.Add(busy);
        }

        /// <summary>OnApplicationPause(paused) to every behaviour of the active objects.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.awoken && !b.destroyed && b.go.activeInHierarchy) Send(b, "OnApplicationPause", paused);
            }
        }

        /// <summary>OnApplicationQuit to every behaviour, then the scene is torn down and the save written.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.awoken && !b.destroyed && b.go.activeInHierarchy) Send(b, "OnApplicationQuit");
            }
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            PlayerPrefs.Flush();
        }

        /// <summary>The object at a path of names from a scene root; the first active match.</summary>
        public static GameObject FindPath(string path)
        {
            string[] parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            foreach (GameObject root in roots)
            {
                GameObject found = FindPath(root.transform, parts, 0);
                if (found != null) return found;
            }
            return null;
        }

        private static GameObject FindPath(Transform t, string[] parts, int index)
        {
            if (t.go.name != parts[index] || !t.go.activeInHierarchy) return null;
            if (index == parts.Length - 1) return t.go;
            foreach (Transform c in t.children)
            {
                GameObject found = FindPath(c, parts, index + 1);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>The screen: one line for each active object under the path (all roots when null).</summary>
        public static string Show(string path)
        {
            var sb = new StringBuilder();
            if (string.IsNullOrEmpty(path))
            {
                foreach (GameObject root in roots.ToArray()) Show(root.transform, root.name, sb);
            }
            else
            {
                GameObject go = FindPath(path);
                if (go != null) Show(go.transform, path.Trim('/'), sb);
            }
            return sb.ToString();
        }

        private static void Show(Transform t, string path, StringBuilder sb)
        {
            if (!t.go.activeInHierarchy) return;
            sb.Append(path);
            foreach (Component c in t.go.components)
            {
                switch (c)
                {
                    case UI.Text text: sb.Append(" text=\"").Append(text.text).Append('"'); break;
                    case UI.InputField input: sb.Append(" input=\"").Append(input.text).Append('"'); break;
                    case UI.Image image when image.sprite != null: sb.Append(" sprite=").Append(image.sprite.name); break;
                    case UI.Button _: sb.Append(" [button]"); break;
                    case AudioSource audio when audio.clip != null: sb.Append(" audio=").Append(audio.clip.name).Append(audio.isPlaying ? " playing" : ""); break;
                }
            }
            sb.Append('\n');
            foreach (Transform c in t.children.ToArray()) Show(c, path + "/" + c.go.name, sb);
        }

        /// <summary>
        /// Places a component on an object, as a scene holding it would; serialized gives it the values the scene held,
        /// before the placeholder filling and Awake (as Unity loads a scene).
        /// </summary>
        public static Component Add(GameObject go, Type type, Action<Component> serialized = null) => AddComponent(go, type, serialized);

        // ---------------------------------------------------------------- threads

        internal static bool IsMainThread => Environment.CurrentManagedThreadId == mainThreadId;

        /// <summary>Queues an action for the frame loop.</summary>
        public static void RunOnMainThread(Action action) => mainThreadQueue.Enqueue(action);

        /// <summary>Counts a worker thread whose results the frame loop still waits for.</summary>
        public static void WorkerStarted() => System.Threading.Interlocked.Increment(ref workers);

        public static void WorkerEnded() => System.Threading.Interlocked.Decrement(ref workers);

        private static void RunMainThreadQueue()
        {
            int n = mainThreadQueue.Count;
            while (n-- > 0 && mainThreadQueue.TryDequeue(out Action a)) Guard(a);
        }

        // ---------------------------------------------------------------- scene graph

        internal static void AddRoot(GameObject go) => roots.Add(go);

        internal static int RootIndex(GameObject go) => roots.IndexOf(go);

        internal static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<Transform>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i].transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.go;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        internal static void Reparent(Transform t, Transform parent)
        {
            if (t.parentT == parent) return;
            bool wasActive = t.go.activeInHierarchy;
            if (t.parentT != null) t.parentT.children.Remove(t);
            else roots.Remove(t.go);
            t.parentT = parent;
            if (parent != null) parent.children.Add(t);
            else if (!t.go.asset) roots.Add(t.go);
            ActivationChanged(t.go, wasActive);
        }

        internal static Transform NewPlaceholderChild(Transform parent, string name)
        {
            var go = new GameObject(name, true, parent.go.asset);
            Reparent(go.transform, parent);
            go.transform.localPosition = Vector3.zero;
            return go.transform;
        }

        /// <summary>
        /// Unlike Unity's GameObject.Find, which gives null for a name with no object, a name found
        /// nowhere gets a new placeholder, a child of the Canvas root if there is one; null comes
        /// back only when every match is inactive. With a path, a missing first name becomes a new
        /// root, and the result is null when the rest is not found or is inactive.
        /// </summary>
        internal static GameObject FindGameObject(string name)
        {
            if (name.Contains('/'))
            {
                string[] parts = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
                GameObject root = roots.FirstOrDefault(r => r.name == parts[0] && r.activeInHierarchy)
                                  ?? roots.FirstOrDefault(r => r.name == parts[0]);
                if (root == null) root = new GameObject(parts[0], true, false);
                Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
                return t != null && t.go.activeInHierarchy ? t.go : null;
            }
            GameObject any = null;
            var stack = new Stack<Transform>(roots.Select(r => r.transform).Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                // what the stand-in made for a component's own field is that component's, not a scene object by that name
                if (t.go.fieldMade) continue;
                if (t.go.name == name)
                {
                    if (t.go.activeInHierarchy) return t.go;
                    any = any ?? t.go;
                }
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
            if (any != null) return null;
            // the game's scenes hold their panels in the Canvas: a panel found by its name alone is made there
            GameObject canvas = roots.FirstOrDefault(r => r.name == "Canvas");
            return canvas == null ? new GameObject(name, true, false) : NewPlaceholderChild(canvas.transform, name).go;
        }

        /// <summary>The object at a path of names from a scene root, active or not; made as scene content when missing.</summary>
        public static GameObject SceneObject(string path)
        {
            string[] parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            GameObject root = roots.FirstOrDefault(r => r.name == parts[0]) ?? new GameObject(parts[0], true, false);
            return root.transform.Find(string.Join("/", parts.Skip(1)))?.go;
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeFlag == value) return;
            bool wasActive = go.activeInHierarchy;
            go.activeFlag = value;
            ActivationChanged(go, wasActive);
        }

        private static void ActivationChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            foreach (MonoBehaviour b in Behaviours(go.transform, true))
            {
                if (now)
                {
                    if (!b.awoken) Awaken(b);
                    else if (b.enabled) Send(b, "OnEnable");
                }
                else
                {
                    if (b.awoken && b.enabled) Send(b, "OnDisable");
                    StopRoutines(b, r => true);
                }
            }
        }

        /// <summary>The behaviours of t and below, skipping children that are inactive themselves when onlySelfActive.</summary>
        private static List<MonoBehaviour> Behaviours(Transform t, bool onlySelfActive)
        {
            var list = new List<MonoBehaviour>();
            void Walk(Transform x)
            {
                if (onlySelfActive && !x.go.activeFlag && x != t) return;
                foreach (Component c in x.go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
                }
                foreach (Transform child in x.children.ToArray()) Walk(child);
            }
            Walk(t);
            return list;
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.awoken || mb.destroyed || !mb.go.activeInHierarchy) return;
            Send(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        /// <summary>
        /// Unlike Unity's AddComponent, on a placeholder object the fields still null after
        /// serialized runs are filled by FillFields, and an Image gets a blank sprite named after
        /// its object with a fully transparent colour, so Show lists a sprite that draws nothing.
        /// </summary>
        internal static Component AddComponent(GameObject go, Type type, Action<Component> serialized = null)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return go.transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            serialized?.Invoke(c);
            if (go.placeholder) FillFields(c);
            if (go.placeholder && c is UI.Image image)
            {
                image.sprite = (Sprite)Art(typeof(Sprite), go.name);
                image.color = new Color(1f, 1f, 1f, 0f);
            }
            if (c is MonoBehaviour mb && !go.asset)
            {
                behaviours.Add(mb);
                if (go.activeInHierarchy) Awaken(mb);
            }
            return c;
        }

        private static void Awaken(MonoBehaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled && !b.destroyed && b.go.activeInHierarchy) Send(b, "OnEnable");
        }

        // ---------------------------------------------------------------- placeholders

        /// <summary>How many blank sprites or clips, or placeholder objects, a serialized array of a placeholder holds.</summary>
        public static int PlaceholderArtCount = 32;

        private static readonly HashSet<Type> filling = new HashSet<Type>();

        /// <summary>
        /// A component placed on a placeholder object gets what its prefab would have given it: for each null
        /// serialized field of a GameObject or component type an object (a child named after the field; for a script of
        /// the game, the one the object or an ancestor holds, else see OwnScript), for a null array of them that many
        /// objects, blank art for art fields and arrays, and an empty array or list for one of plain values (Unity never
        /// leaves those null).
        /// </summary>
        private static void FillFields(Component c)
        {
            Type type = c.GetType();
            if (IsEngineType(type) || !filling.Add(type)) return;
            try
            {
                foreach (FieldInfo f in SerializedFields(type))
                {
                    Type ft = f.FieldType;
                    Type element = ft.IsArray ? ft.GetElementType() : null;
                    object value = f.GetValue(c);
                    if (value is Object o ? !IsNull(o) : value != null) continue;
                    if (IsObject(ft))
                    {
                        if (filling.Contains(ft)) continue;
                        Component held = IsEngineType(ft) ? null : Held(c.transform, ft);
                        f.SetValue(c, held != null ? held : Item((OwnScript(type, f) ? c.transform : Child(c, f.Name)).go, ft));
                    }
                    else if (IsArt(ft)) f.SetValue(c, Art(ft, f.Name));
                    else if (element != null && (IsArt(element) || IsObject(element)))
                    {
                        // Where Unity takes an array from the prefab, here a Sprite[] field named
                        // icons gets 32 blank sprites icons0 to icons31, and a GameObject[] field
                        // gets 32 child objects named the same way.
                        var array = Array.CreateInstance(element, PlaceholderArtCount);
                        for (int i = 0; i < array.Length; i++)
                        {
                            array.SetValue(IsArt(element) ? Art(element, f.Name + i) : Item(Child(c, f.Name + i).go, element), i);
                        }
                        f.SetValue(c, array);
                    }
                    else if (element != null) f.SetValue(c, Array.CreateInstance(element, 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                }
            }
            finally
            {
                filling.Remove(type);
            }
        }

        /// <summary>A script of the type on the object or the nearest ancestor holding one (the prefab's panel).</summary>
        private static Component Held(Transform t, Type type)
        {
            for (; t != null; t = t.parentT)
            {
                Component c = t.go.components.FirstOrDefault(x => type.IsInstanceOfType(x) && !x.destroyed);
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>
        /// A field named after the game script it holds (LivePanel.LiveShowMainCode) holds one of the prefab's own
        /// scripts, on the same object; unless the owner shows, hides or styles that script's object (reads its
        /// gameObject, as TutorialPanel does with MaskPanel): then it is an object of its own, a child.
        /// </summary>
        private static bool OwnScript(Type owner, FieldInfo f)
        {
            Type ft = f.FieldType;
            if (IsEngineType(ft) || !typeof(MonoBehaviour).IsAssignableFrom(ft) || !string.Equals(f.Name, ft.Name, StringComparison.OrdinalIgnoreCase)) return false;
            MethodInfo getGameObject = typeof(Component).GetProperty("gameObject").GetMethod;
            foreach (Type t in owner.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic).Append(owner))
            {
                foreach (MethodBase m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    byte[] il = m.GetMethodBody()?.GetILAsByteArray();
                    if (il == null) continue;
                    // ldfld <the field> followed by callvirt get_gameObject
                    for (int i = 0; i + 10 <= il.Length; i++)
                    {
                        // A candidate is ldfld, a one-byte opcode and a four-byte token, followed
                        // by callvirt and its token, hence the i + 10 bound and the tokens read at
                        // i + 1 and i + 6; byte runs whose tokens fail to resolve with
                        // ArgumentException are skipped.
                        if (il[i] != 0x7B || il[i + 5] != 0x6F) continue;
                        try
                        {
                            if (m.Module.ResolveField(BitConverter.ToInt32(il, i + 1)) == f &&
                                m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 6)) == getGameObject) return false;
                        }
                        catch (ArgumentException)
                        {
                        }
                    }
                }
            }
            return true;
        }

        private static bool IsObject(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract;

        private static object Item(GameObject go, Type t) => t == typeof(GameObject) ? go : (object)go.GetComponent(t);

        /// <summary>
        /// What GetComponent finds on a placeholder object that lacks the type: the script of that type which one of
        /// its components holds in a serialized field (the prefab's one script), else a new one.
        /// </summary>
        internal static Component PlaceholderComponent(GameObject go, Type type)
        {
            // Unlike Unity's GetComponent, which gives null for a missing component, this always
            // returns one: a held script or a newly added component.
            if (IsEngineType(type)) return AddComponent(go, type);
            foreach (Component c in go.components.ToArray())
            {
                if (IsEngineType(c.GetType())) continue;
                foreach (FieldInfo f in SerializedFields(c.GetType()))
                {
                    if (type.IsAssignableFrom(f.FieldType) && f.GetValue(c) is Component held && !held.destroyed) return held;
                }
            }
            return AddComponent(go, type);
        }

        private static Transform Child(Component c, string name)
        {
            foreach (Transform t in c.transform.children)
            {
                if (t.go.name == name) return t;
            }
            Transform made = NewPlaceholderChild(c.transform, name);
            made.go.fieldMade = true;
            return made;
        }

        private static bool IsArt(Type t) => t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(Material) || t == typeof(Texture2D) || t == typeof(Texture);

        /// <summary>A blank asset of an art type, named after the asset.</summary>
        internal static Object Art(Type t, string name)
        {
            if (t == typeof(Texture)) t = typeof(Texture2D);
            var o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }

        private static bool IsEngineType(Type t) => t.Assembly == typeof(Host).Assembly;

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
                }
            }
        }

        private static bool IsNull(Object o) => o is null || o.destroyed;

        // ---------------------------------------------------------------- Instantiate

        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (original is GameObject g) return (T)(Object)CloneTree(g, parent);
            if (original is Component c)
            {
                GameObject clone = CloneTree(c.go, parent);
                int index = c.go.components.IndexOf(c);
                return (T)(Object)clone.components[index];
            }
            // A plain asset such as a Sprite or Material comes back as a new blank instance named
            // with (Clone), keeping none of the original's values, whereas Unity's Instantiate
            // copies the object.
            var copy = (T)Activator.CreateInstance(original.GetType(), true);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject Make(GameObject src)
            {
                var go = new GameObject(src.name, src.placeholder, true) { activeFlag = src.activeFlag, fieldMade = src.fieldMade };
                map[src] = go;
                map[src.transform] = go.transform;
                pairs.Add((src.transform, go.transform));
                foreach (Component comp in src.components)
                {
                    if (comp is Transform || comp.destroyed) continue;
                    var copy = (Component)Activator.CreateInstance(comp.GetType(), true);
                    copy.go = go;
                    go.components.Add(copy);
                    map[comp] = copy;
                    pairs.Add((comp, copy));
                }
                foreach (Transform child in src.transform.children)
                {
                    GameObject cc = Make(child.go);
                    cc.transform.parentT = go.transform;
                    go.transform.children.Add(cc.transform);
                }
                return go;
            }
            GameObject root = Make(original);
            root.name = original.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            foreach (GameObject go in Subtree(root.transform)) go.asset = false;
            roots.Add(root);
            Reparent(root.transform, parent);
            foreach (GameObject go in Subtree(root.transform))
            {
                foreach (Component comp in go.components)
                {
                    if (comp is MonoBehaviour mb) behaviours.Add(mb);
                }
            }
            if (root.activeInHierarchy)
            {
                foreach (MonoBehaviour b in Behaviours(root.transform, true))
                {
                    if (!b.awoken && !b.destroyed && b.go.activeInHierarchy) Awaken(b);
                }
            }
            return root;
        }

        private static IEnumerable<GameObject> Subtree(Transform t)
        {
            yield return t.go;
            foreach (Transform c in t.children.ToArray())
            {
                foreach (GameObject g in Subtree(c)) yield return g;
            }
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NoCloneAttribute)) || f.IsInitOnly) continue;
                    // Of engine components only UnityEvent fields are copied and the rest keep
                    // what the constructor gave them, whereas Unity copies a built-in component's
                    // serialized state; game scripts get their serialized fields.
                    if (engine ? typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType) : !SerializedFields(t).Contains(f)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object m) ? m : o;
                case Array array:
                    var copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Remap(item, map));
                    return newList;
                default:
                    return value;
            }
        }

        // ---------------------------------------------------------------- Destroy

        internal static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            destroys.Add(new Timed { target = obj, at = Time.time + t });
        }

        private static void RunDestroys()
        {
            foreach (Timed d in destroys.ToArray())
            {
                if (d.at > Time.time + 1e-4f) continue;
                destroys.Remove(d);
                DestroyNow(d.target);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (MonoBehaviour b in Behaviours(go.transform, false)) Teardown(b, active && b.go.activeInHierarchy);
                foreach (GameObject g in Subtree(go.transform))
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                }
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                else roots.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb) Teardown(mb, mb.go.activeInHierarchy);
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else if (!(obj is Component))
            {
                obj.destroyed = true;
            }
        }

        private static void Teardown(MonoBehaviour b, bool active)
        {
            if (b.destroyed) return;
            if (b.awoken && active && b.enabled) Send(b, "OnDisable");
            if (b.awoken) Send(b, "OnDestroy");
            StopRoutines(b, r => true);
            b.destroyed = true;
            behaviours.Remove(b);
        }

        // ---------------------------------------------------------------- messages

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            lock (methods)
            {
                if (methods.TryGetValue(key, out MethodInfo m)) return m;
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount);
                }
                methods[key] = m;
                return m;
            }
        }

        private static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                m.Invoke(b, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static void Guard(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // ---------------------------------------------------------------- coroutines and Invoke

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, methodName = methodName };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        internal static void StopRoutines(MonoBehaviour owner, Func<Routine, bool> which)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner == (object)owner && which(r)) Finish(r);
            }
        }

        private static void Finish(Routine r)
        {
            routines.Remove(r);
            r.handle.done = true;
        }

        private static void ResumeRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r)) continue;
                if (r.owner.destroyed)
                {
                    Finish(r);
                    continue;
                }
                bool ready;
                switch (r.wait)
                {
                    case WaitForEndOfFrame _:
                        ready = endOfFrame && (r.waitFrame < Time.frameCount || !r.waitInEndOfFrame);
                        break;
                    case WaitForSeconds _:
                    case WaitForSecondsRealtime _:
                        // WaitForSecondsRealtime counts game time here just as WaitForSeconds
                        // does, unlike Unity, where it follows the real clock and ignores
                        // Time.timeScale.
                        ready = !endOfFrame && Time.time >= r.resumeAt - 1e-4f;
                        break;
                    case Coroutine c:
                        ready = !endOfFrame && c.done;
                        break;
                    case AsyncOperation op:
                        ready = !endOfFrame && op.isDone;
                        break;
                    default:
                        ready = !endOfFrame && r.waitFrame < Time.frameCount;
                        break;
                }
                if (ready) Step(r);
            }
        }

        private static void Step(Routine r)
        {
            while (true)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(r);
                    return;
                }
                if (!routines.Contains(r)) return;
                if (!moved)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0)
                    {
                        Finish(r);
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                r.wait = current;
                r.waitFrame = Time.frameCount;
                r.waitInEndOfFrame = inEndOfFrame;
                if (current is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
                else if (current is WaitForSecondsRealtime wr) r.resumeAt = Time.time + wr.seconds;
                return;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Timed { target = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        private static void RunInvokes()
        {
            foreach (Timed t in invokes.ToArray())
            {
                var owner = (MonoBehaviour)t.target;
                if (owner.destroyed)
                {
                    invokes.Remove(t);
                    continue;
                }
                if (Time.time < t.at - 1e-4f) continue;
                if (t.repeat > 0) t.at += t.repeat;
                else invokes.Remove(t);
                Send(owner, t.method);
            }
        }

        // ---------------------------------------------------------------- asynchronous operations

        internal static void AddOperation(AsyncOperation op)
        {
            op.startFrame = Time.frameCount;
            operations.Add(op);
        }
    }
}
