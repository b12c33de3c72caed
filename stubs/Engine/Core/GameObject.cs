// Stand-in for UnityEngine.GameObject: components, active state, tags, layers, Find, messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type t) { m_Type0 = t; }
    }

    public sealed class GameObject : Object
    {
        // Every GameObject in the running scenes (not prefab templates held by Resources).
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, dontDestroy, activeSelfFlag = true;
        /// <summary>
        /// Any int is stored as the layer here, while Unity accepts only layers 0 to 31 and logs an
        /// error for any other value.
        /// </summary>
        public int layer;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            Add(typeof(Transform), false);
            if (!asset) live.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here; Unity rejects a tag that is not defined in the
        /// project's tag list, and its CompareTag logs an error for one.
        /// </summary>
        public string tag { get => tagName; set => tagName = value; }
        public bool CompareTag(string t) => tagName == t;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool before = activeInHierarchy;
            activeSelfFlag = value;
            if (!isAsset && before != activeInHierarchy) Cascade(value);
        }

        // Runs Awake/OnEnable or OnDisable down the tree after the hierarchy's active state changed.
        internal void Cascade(bool nowActive)
        {
            if (!activeSelfFlag) return;
            foreach (Component c in components.ToArray())
            {
                if (!(c is Behaviour b)) continue;
                if (nowActive) Wake(b);
                else
                {
                    if (b.enabled && b.awoken) Messages.Call(b, "OnDisable");
                    if (b is MonoBehaviour mb) PlayerLoop.Stop(mb, r => true);
                }
            }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Cascade(nowActive);
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Messages.Call(b, "Awake"); }
            if (b.enabled && b.go != null && b.go.activeInHierarchy) Messages.Call(b, "OnEnable");
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            return Add(type, !isAsset);
        }
        internal Component Add(Type type, bool wake)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (wake && c is Behaviour b && activeInHierarchy) Wake(b);
            return c;
        }
        internal void RemoveComponent(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.enabled && b.awoken && activeInHierarchy) Messages.Call(b, "OnDisable");
                if (b.awoken) Messages.Call(b, "OnDestroy");
                if (b is MonoBehaviour mb) { PlayerLoop.Stop(mb, r => true); mb.CancelInvoke(); }
            }
            components.Remove(c);
            c.destroyed = true;
        }
        internal void DestroyTree()
        {
            if (destroyed) return;
            if (activeInHierarchy)
                foreach (Component c in components)
                    if (c is Behaviour b && b.enabled && b.awoken) Messages.Call(b, "OnDisable");
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
            foreach (Component c in components.ToArray())
            {
                if (c is Behaviour b && b.awoken) Messages.Call(b, "OnDestroy");
                if (c is MonoBehaviour mb) { PlayerLoop.Stop(mb, r => true); mb.CancelInvoke(); }
                c.destroyed = true;
            }
            transform.SetParent(null, false);
            destroyed = true;
            live.Remove(this);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => InTree(this, includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => InTree(this, includeInactive).SelectMany(g => g.components).Where(c => t.IsInstanceOfType(c)).ToArray();
        public T[] GetComponentsInParent<T>()
        {
            var found = new List<T>();
            // Inactive parents are searched too; Unity's parameterless GetComponentsInParent
            // leaves out components on inactive objects.
            for (Transform t = transform; t != null; t = t.parent) found.AddRange(t.gameObject.components.OfType<T>());
            return found.ToArray();
        }
        static IEnumerable<GameObject> InTree(GameObject g, bool includeInactive)
        {
            if (!includeInactive && !g.activeInHierarchy && !g.isAsset) yield break;
            yield return g;
            foreach (Transform c in g.transform.children.ToArray())
                foreach (GameObject d in InTree(c.gameObject, includeInactive)) yield return d;
        }

        public void SendMessage(string m) => SendMessage(m, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string m, object v) => SendMessage(m, v, SendMessageOptions.RequireReceiver);
        public void SendMessage(string m, SendMessageOptions o) => SendMessage(m, null, o);
        public void SendMessage(string m, object v, SendMessageOptions o)
        {
            bool any = false;
            foreach (Component c in components.ToArray())
                if (!(c is Behaviour b) || b.enabled) any |= Messages.Call(c, m, v, v != null);
            if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError($"SendMessage {m} has no receiver!");
        }

        // Finds an active object by name, or by a path "a/b/c" from a root ("/a/b" anchors at the root).
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject g in live.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
                Transform t = g.transform;
                int i = parts.Length - 2;
                for (; i >= 0 && t.parent != null && t.parent.name == parts[i]; i--) t = t.parent;
                if (i < 0 && (!name.StartsWith("/") || t.parent == null)) return g;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => live.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => live.Where(g => !g.destroyed && g.activeInHierarchy && g.tag == tag).ToArray();
    }
}
