// Stand-in for Unity's assets: Resources.Load from Assets/Resources (text, layouts, blank art),
// the plain-text layouts that stand for prefabs and scenes, and SceneManager over them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
        public override string ToString() => text;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type t) { return (ScriptableObject)Activator.CreateInstance(t, true); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] textExt = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html" };
        public static string Root => Path.Combine(Application.dataPath, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out Object hit) && hit != null) return hit;
            Object found = Find(path, type);
            if (found != null) { found.name = Path.GetFileName(path); cache[key] = found; }
            return found;
        }

        /// <summary>
        /// Art and sound types get a fresh blank object for any path, even where no file exists,
        /// while Unity's Resources.Load returns null when nothing is at the path.
        /// </summary>
        static Object Find(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject) || type == typeof(Object))
            {
                if (File.Exists(file + ".layout"))
                {
                    GameObject go = Layout.Build(file + ".layout", true);
                    return type == typeof(GameObject) || type == typeof(Object) ? go : go.GetComponent(type);
                }
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string text = textExt.Select(e => file + e).FirstOrDefault(File.Exists);
                if (text != null) return new TextAsset(File.ReadAllBytes(text));
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) && File.Exists(file + ".json"))
            {
                var so = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file + ".json"), so);
                return so;
            }
            // Art, sound and the like are blank placeholders.
            if (typeof(Texture).IsAssignableFrom(type) || type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Material)
                || type == typeof(Font) || typeof(RuntimeAnimatorController).IsAssignableFrom(type) || type == typeof(Shader))
                return type == typeof(Sprite) ? Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f)) : (Object)Activator.CreateInstance(type, true);
            return null;
        }
    }

    // Reads a layout: one line per object, "path [!] [tag=T] [layer=N] | Component field=value ... | ...".
    // "!" marks an inactive object. Values: numbers, true/false, enum names, "strings", x,y[,z[,w]] for vectors and
    // colours, @path for another object of the layout (or its component of the field's type), $path for a resource,
    // a;b;c for arrays and lists.
    public static class Layout
    {
        public static GameObject Build(string file, bool asset)
        {
            var objects = new Dictionary<string, GameObject>();
            var pending = new List<(Component, string, string)>();
            GameObject root = null;
            var roots = new List<GameObject>();
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                List<string> segments = Split(line, '|');
                List<string> head = Split(segments[0], ' ');
                string path = Unquote(head[0]);
                GameObject go = Node(path, objects, asset, roots);
                root = root ?? go;
                foreach (string flag in head.Skip(1))
                {
                    if (flag == "!") go.activeSelfFlag = false;
                    else if (flag.StartsWith("tag=")) go.tag = Unquote(flag.Substring(4));
                    else if (flag.StartsWith("layer=")) go.layer = int.Parse(flag.Substring(6));
                }
                foreach (string segment in segments.Skip(1))
                {
                    List<string> parts = Split(segment, ' ');
                    Type type = FindType(parts[0]) ?? throw new Exception($"{file}: no component type {parts[0]}");
                    Component c = type == typeof(RectTransform) ? MakeRect(go) : go.GetComponent(type) is Component existing && (type == typeof(Transform) || existing.GetType() == type) ? existing : go.Add(type, false);
                    foreach (string kv in parts.Skip(1))
                    {
                        int eq = kv.IndexOf('=');
                        pending.Add((c, kv.Substring(0, eq), kv.Substring(eq + 1)));
                    }
                }
            }
            foreach ((Component c, string member, string value) in pending) Set(c, member, value, objects, file);
            if (!asset) foreach (GameObject r in roots) Cloner.Activate(r);
            return root;
        }

        static GameObject Node(string path, Dictionary<string, GameObject> objects, bool asset, List<GameObject> roots)
        {
            if (objects.TryGetValue(path, out GameObject known)) return known;
            int slash = path.LastIndexOf('/');
            var go = new GameObject(path.Substring(slash + 1), asset);
            if (slash >= 0)
            {
                Transform parent = Node(path.Substring(0, slash), objects, asset, roots).transform;
                go.transform.parentT = parent;
                parent.children.Add(go.transform);
            }
            else roots.Add(go);
            return objects[path] = go;
        }

        static RectTransform MakeRect(GameObject go)
        {
            if (go.transform is RectTransform r) return r;
            Transform old = go.transform;
            var rect = (RectTransform)Activator.CreateInstance(typeof(RectTransform), true);
            rect.go = go;
            rect.parentT = old.parentT;
            rect.children.AddRange(old.children);
            foreach (Transform c in old.children) c.parentT = rect;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rect;
            go.components[0] = rect;
            return rect;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        public static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
                t = all.FirstOrDefault(x => typeof(Component).IsAssignableFrom(x) && (x.FullName == name || x.Name == name));
                if (t != null) break;
            }
            return types[name] = t;
        }

        static void Set(Component c, string member, string value, Dictionary<string, GameObject> objects, string file)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(member, all | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(c, Parse(value, f.FieldType, objects, f.GetValue(c))); return; }
                PropertyInfo p = t.GetProperty(member, all | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) { p.SetValue(c, Parse(value, p.PropertyType, objects, p.CanRead ? p.GetValue(c) : null)); return; }
            }
            throw new Exception($"{file}: {c.GetType().Name} has no field {member}");
        }

        // A value written as in a layout, for a member of the given type (the inspector's field, as the host types it).
        public static object Value(string v, Type type) => Parse(v, type, new Dictionary<string, GameObject>(), null);

        static object Parse(string v, Type type, Dictionary<string, GameObject> objects, object current)
        {
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type e = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                List<object> items = Split(v, ';').Where(s => s.Length > 0).Select(s => Parse(s, e, objects, null)).ToList();
                if (type.IsArray) { Array a = Array.CreateInstance(e, items.Count); for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i); return a; }
                var list = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (object o in items) list.Add(o);
                return list;
            }
            if (v.StartsWith("@"))
            {
                if (!objects.TryGetValue(v.Substring(1), out GameObject target)) throw new Exception("no object " + v);
                return type == typeof(GameObject) || type == typeof(Object) ? target : (object)target.GetComponent(type);
            }
            if (v.StartsWith("$")) return Resources.Load(v.Substring(1), type);
            if (type == typeof(string)) return Unquote(v);
            if (type.IsEnum) return Enum.Parse(type, v);
            if (type == typeof(bool)) return bool.Parse(v);
            float[] n = v.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
            if (type == typeof(Quaternion)) return Quaternion.Euler(n[0], n[1], n[2]);
            if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
            if (type == typeof(Rect)) return new Rect(n[0], n[1], n[2], n[3]);
            return Convert.ChangeType(v, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
        }

        static string Unquote(string s) => s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2).Replace("\\n", "\n") : s;

        static List<string> Split(string s, char sep)
        {
            var parts = new List<string>();
            var cur = new StringBuilder();
            bool quoted = false;
            foreach (char ch in s)
            {
                if (ch == '"') quoted = !quoted;
                if (ch == sep && !quoted) { if (cur.ToString().Trim().Length > 0 || sep == ';') parts.Add(cur.ToString().Trim()); cur.Clear(); }
                else cur.Append(ch);
            }
            if (cur.ToString().Trim().Length > 0) parts.Add(cur.ToString().Trim());
            return parts;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single is defined; Unity's LoadSceneMode also has Additive.
    /// </summary>
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        readonly string sceneName;
        internal Scene(string name) { sceneName = name; }
        public string name => sceneName;
        /// <summary>
        /// The scene's name is not consulted: every Scene value lists the same live roots outside
        /// DontDestroyOnLoad, where Unity gives the roots of that one scene.
        /// </summary>
        public GameObject[] GetRootGameObjects() => GameObject.live.Where(g => g.transform.parent == null && !g.dontDestroy).ToArray();
    }

    // Scenes are layouts in Assets/Scenes/<name>.layout; the build list is Assets/Scenes/BuildSettings.txt, one name a line.
    public static class SceneManager
    {
        internal static string current;
        static string[] buildList;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static string[] BuildList => buildList ?? (buildList = File.ReadAllLines(Path.Combine(Application.dataPath, "Scenes", "BuildSettings.txt")).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray());

        public static Scene GetActiveScene() => new Scene(current);
        public static AsyncOperation LoadSceneAsync(int index) => LoadSceneAsync(BuildList[index]);
        public static AsyncOperation LoadSceneAsync(string name) => LoadSceneAsync(name, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
        {
            int start = Time.frameCount;
            var op = new AsyncOperation();
            op.ready = () => Time.frameCount > start;
            op.onActivate = () => PlayerLoop.pendingSceneLoad = () => Load(name, mode);
            return op;
        }

        // Loads a scene now: what is not kept with DontDestroyOnLoad goes, and the scene's layout is built and woken.
        public static void Load(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // A name of digits alone is read as a build-list index here; Unity's string overloads
            // look the string up as a scene name or path.
            if (int.TryParse(name, out int index)) name = BuildList[index];
            string file = Path.Combine(Application.dataPath, "Scenes", name + ".layout");
            // A missing scene throws here, while Unity's scene loading logs an error instead.
            if (!File.Exists(file)) throw new ArgumentException($"Scene '{name}' couldn't be loaded: no {file}");
            if (mode == LoadSceneMode.Single)
                foreach (GameObject g in GameObject.live.ToArray())
                    if (g.transform.parent == null && !g.dontDestroy) g.DestroyTree();
            current = name;
            Layout.Build(file, false);
            sceneLoaded?.Invoke(new Scene(name), mode);
        }
    }
}
