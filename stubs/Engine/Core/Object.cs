// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        internal bool destroyed;
        string objName = "";

        public virtual string name { get => objName; set => objName = value; }
        public int GetInstanceID() => instanceId;
        public override string ToString() => $"{name} ({GetType().Name})";
        public override bool Equals(object o) => o is Object u ? this == u : (o == null && destroyed);
        public override int GetHashCode() => instanceId;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object o) => Destroy(o, 0f);
        public static void Destroy(Object o, float t)
        {
            if (IsNull(o)) return;
            if (t <= 0) PlayerLoop.pendingDestroy.Add(o);
            else PlayerLoop.timers.Add(new PlayerLoop.Timer { at = Time.time + t, action = () => { if (!IsNull(o)) PlayerLoop.pendingDestroy.Add(o); } });
        }
        /// <summary>
        /// Assets are destroyed here too; Unity's DestroyImmediate refuses an asset unless
        /// allowDestroyingAssets is true, an overload this stub lacks.
        /// </summary>
        public static void DestroyImmediate(Object o) => DestroyNow(o);
        internal static void DestroyNow(Object o)
        {
            if (IsNull(o)) return;
            // Destroying a Transform takes down its whole object here, whereas Unity logs an error
            // and leaves the Transform in place.
            if (o is GameObject go) go.DestroyTree();
            else if (o is Transform t) t.gameObject.DestroyTree();
            else if (o is Component c) c.gameObject.RemoveComponent(c);
            else o.destroyed = true;
        }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o is Component c ? c.gameObject : o as GameObject;
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldStays) where T : Object => (T)Instantiate((Object)original, parent, worldStays);
        public static Object Instantiate(Object original) => Instantiate(original, null, false);
        public static Object Instantiate(Object original, Transform parent, bool worldStays)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return Cloner.Clone(go, parent, worldStays);
            if (original is Component c)
            {
                GameObject copy = Cloner.Clone(c.gameObject, parent, worldStays);
                return copy.GetComponents<Component>()[Array.IndexOf(c.gameObject.GetComponents<Component>(), c)];
            }
            return Cloner.CloneAsset(original);
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in GameObject.live.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go?.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => go.GetComponentsInChildren(t, includeInactive);
        public T[] GetComponentsInParent<T>() => go.GetComponentsInParent<T>();
        public void SendMessage(string m, object v, SendMessageOptions o) => go.SendMessage(m, v, o);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (go != null && go.activeInHierarchy && awoken) Messages.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => isEnabled && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!isActiveAndEnabled && !(go != null && go.activeInHierarchy))
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            return PlayerLoop.Start(this, routine);
        }
        public Coroutine StartCoroutine(string method) => StartCoroutine(method, null);
        public Coroutine StartCoroutine(string method, object value)
        {
            MethodInfo m = Messages.Find(GetType(), method);
            if (m == null) { Debug.LogError($"Coroutine '{method}' couldn't be started!"); return null; }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            Coroutine c = StartCoroutine(routine);
            if (c != null) c.methodName = method;
            return c;
        }
        public void StopCoroutine(Coroutine c) => PlayerLoop.Stop(this, r => r == c);
        public void StopCoroutine(IEnumerator e) => PlayerLoop.Stop(this, r => r.root == e);
        public void StopCoroutine(string method) => PlayerLoop.Stop(this, r => r.methodName == method);
        public void StopAllCoroutines() => PlayerLoop.Stop(this, r => true);

        public void Invoke(string method, float time) => InvokeRepeating(method, time, -1);
        public void InvokeRepeating(string method, float time, float repeat)
        {
            var timer = new PlayerLoop.Timer { at = Time.time + time, owner = this, method = method };
            timer.action = () =>
            {
                if (this == null) return;
                if (isActiveAndEnabled || repeat < 0) Messages.Call(this, method);
                if (repeat >= 0) { timer.at += Math.Max(repeat, Time.deltaTime); PlayerLoop.timers.Add(timer); }
            };
            PlayerLoop.timers.Add(timer);
        }
        public void CancelInvoke() => PlayerLoop.timers.RemoveAll(t => t.owner == this);
        public void CancelInvoke(string method) => PlayerLoop.timers.RemoveAll(t => t.owner == this && t.method == method);
    }

    // Finds Unity messages (Awake, Start, Update, ...) on the most derived class first, whatever their access.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(All).Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return cache[(type, name)] = m;
        }

        // Calls the message if the component has it; returns whether it had it. Exceptions are logged, as Unity does.
        public static bool Call(Component c, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return false;
            try
            {
                var ps = m.GetParameters();
                object result = m.Invoke(c, ps.Length == 0 ? null : new[] { hasArg || arg != null ? arg : (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) });
                if (result is IEnumerator e && c is MonoBehaviour mb && mb.gameObject != null && mb.gameObject.activeInHierarchy) PlayerLoop.Start(mb, e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            return true;
        }
    }
}
