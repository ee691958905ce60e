// Stand-in for UnityEngine's core objects (Object, GameObject, Component, Behaviour, MonoBehaviour):
// a small scene graph with Unity's null rules. The frame loop and the lifecycle live in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Marks an engine field that Instantiate does not copy into the clone.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class NoCloneAttribute : Attribute { }

    public class Object
    {
        [NoClone] internal bool destroyed;
        private string _name = "";

        public virtual string name { get => _name; set => _name = value; }

        internal static bool IsNull(Object o) => o is null || o.destroyed;

        public static implicit operator bool(Object o) => !IsNull(o);

        public static bool operator ==(Object a, Object b)
        {
            bool na = IsNull(a), nb = IsNull(b);
            if (na || nb) return na && nb;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object obj) => Host.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Host.Destroy(obj, t);
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target) { }

        public static T Instantiate<T>(T original) where T : Object => Host.Instantiate(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Host.Instantiate(original, parent);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T clone = Host.Instantiate(original, parent);
            Transform t = clone is GameObject g ? g.transform : (clone as Component)?.transform;
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is T t) return t;
                }
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        /// <summary>Stands for scene or prefab content that the repository does not hold.</summary>
        internal bool placeholder;
        /// <summary>A prefab asset: not in the scene, gets no lifecycle messages.</summary>
        internal bool asset;
        /// <summary>Made by the stand-in for a component's serialized field: GameObject.Find by a name alone passes it by.</summary>
        internal bool fieldMade;

        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false, false) { }

        internal GameObject(string name, bool placeholder, bool asset)
        {
            this.name = name;
            this.placeholder = placeholder;
            this.asset = asset;
            // Every object gets a RectTransform here, whereas Unity gives a new GameObject a plain
            // Transform.
            transform = new RectTransform();
            transform.go = this;
            components.Add(transform);
            if (!asset) Host.AddRoot(this);
        }

        public GameObject gameObject => this;

        public bool activeSelf => activeFlag;

        public bool activeInHierarchy => !destroyed && !asset && activeFlag && (transform.parentT == null || transform.parentT.go.activeInHierarchy);

        public void SetActive(bool value) => Host.SetActive(this, value);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            }
            // On a placeholder object, a missing concrete component type is made on demand by Host
            // instead of giving null, as Unity would.
            if (placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                return Host.PlaceholderComponent(this, type);
            }
            return null;
        }

        public T AddComponent<T>() where T : Component => (T)Host.AddComponent(this, typeof(T));

        public static GameObject Find(string name) => Host.FindGameObject(name);
    }

    public class Component : Object
    {
        [NoClone] internal GameObject go;

        public GameObject gameObject => go;

        public Transform transform => go.transform;

        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();

        public T GetComponentInChildren<T>()
        {
            var stack = new Stack<Transform>();
            stack.Push(transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (!t.go.activeInHierarchy) continue;
                foreach (Component c in t.go.components)
                {
                    if (c is T found) return found;
                }
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Host.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NoClone] internal bool awoken;
        [NoClone] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var method = Host.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)method.Invoke(this, value == null ? null : new[] { value });
            return Host.StartRoutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) => Host.StopRoutines(this, r => r.methodName == methodName);

        public void StopCoroutine(IEnumerator routine) => Host.StopRoutines(this, r => r.Contains(routine));

        public void StopCoroutine(Coroutine routine) => Host.StopRoutines(this, r => r.handle == routine);

        public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.AddInvoke(this, methodName, time, repeatRate);

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal bool done;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
