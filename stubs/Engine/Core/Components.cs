// Stand-in for UnityEngine's built-in components and assets: renderers, materials, textures, sprites, cameras,
// canvases, particles, animators, audio, colliders and plain physics queries. State only; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name) => name.GetHashCode();
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture;
        public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
        public int renderQueue = 2000;
        public Material() { }
        public Material(Shader s) { shader = s; }
        public Material(Material m) { shader = m.shader; foreach (var p in m.props) props[p.Key] = p.Value; }
        public void SetColor(string n, Color c) => props[n] = c;
        public Color GetColor(string n) => props.TryGetValue(n, out object v) ? (Color)v : Color.white;
        public void SetFloat(string n, float f) => props[n] = f;
        public float GetFloat(string n) => props.TryGetValue(n, out object v) ? (float)v : 0f;
        public void SetInt(string n, int i) => props[n] = (float)i;
        public void SetTexture(string n, Texture t) => props[n] = t;
        public void SetVector(string n, Vector4 v) => props[n] = v;
        public bool HasProperty(string n) => props.ContainsKey(n);
    }

    public class Texture : Object
    {
        public int width { get; protected set; } = 4;
        public int height { get; protected set; } = 4;
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
    }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format;
        public Texture2D() : this(4, 4) { }
        public Texture2D(int w, int h) : this(w, h, TextureFormat.RGBA32, false) { }
        public Texture2D(int w, int h, TextureFormat f, bool mipmap) { width = w; height = h; format = f; pixels = new Color[w * h]; }
        public void SetPixel(int x, int y, Color c) => pixels[y * width + x] = c;
        public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        public void SetPixels(Color[] c) => pixels = (Color[])c.Clone();
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void Apply() { }
        public void Apply(bool mip) { }
        public void ReadPixels(Rect r, int x, int y) { }
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
        public byte[] EncodeToPNG() => new byte[0];
        public byte[] EncodeToJPG() => new byte[0];
        public void Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int w, int h, int depth) { width = w; height = h; }
        public static RenderTexture GetTemporary(int w, int h, int depth = 0, RenderTextureFormat f = RenderTextureFormat.Default, RenderTextureReadWrite rw = RenderTextureReadWrite.Default) => new RenderTexture(w, h, depth);
        public static void ReleaseTemporary(RenderTexture t) { }
    }
    public enum RenderTextureFormat { ARGB32, Default = 7 }
    public enum RenderTextureReadWrite { Default, Linear }

    public static class Graphics
    {
        public static void Blit(Texture src, RenderTexture dst) { }
        public static void Blit(Texture src, RenderTexture dst, Material m) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public static Sprite Create(Texture2D t, Rect r, Vector2 pivot) => Create(t, r, pivot, 100);
        public static Sprite Create(Texture2D t, Rect r, Vector2 pivot, float ppu) => new Sprite { texture = t, rect = r, pivot = pivot, pixelsPerUnit = ppu, name = t?.name ?? "" };
    }

    public class Font : Object { }
    public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; public int[] triangles = new int[0]; public Vector2[] uv = new Vector2[0]; public Color[] colors = new Color[0]; public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; } public void RecalculateBounds() { } public void RecalculateNormals() { } }
    public class MeshFilter : Component { public Mesh mesh = new Mesh(); public Mesh sharedMesh; }

    public class Renderer : Component
    {
        Material mat = new Material();
        public bool enabled = true;
        public int sortingOrder, sortingLayerID;
        public string sortingLayerName = "Default";
        public Material material { get => mat; set => mat = value; }
        public Material sharedMaterial { get => mat; set => mat = value; }
        public Material[] materials { get => new[] { mat }; set => mat = value.FirstOrDefault(); }
        public Material[] sharedMaterials { get => new[] { mat }; set => mat = value.FirstOrDefault(); }
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public virtual Bounds bounds => new Bounds(transform.position, lossySize());
        protected virtual Vector3 lossySize() => Vector3.Scale(transform.lossyScale, Vector3.one);
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
        public Vector2 size = Vector2.one;
        protected override Vector3 lossySize() => Vector3.Scale(transform.lossyScale, sprite != null ? sprite.bounds.size : Vector3.one);
    }
    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public float startWidth, endWidth, widthMultiplier = 1;
        public Color startColor = Color.white, endColor = Color.white;
        public bool useWorldSpace = true;
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetVertexCount(int n) => positionCount = n;
        public void SetPosition(int i, Vector3 p) => points[i] = p;
        public Vector3 GetPosition(int i) => points[i];
        public void SetPositions(Vector3[] p) => points = (Vector3[])p.Clone();
        public void SetWidth(float a, float b) { startWidth = a; endWidth = b; }
        public void SetColors(Color a, Color b) { startColor = a; endColor = b; }
    }
    public class TrailRenderer : Renderer { public float time = 5, startWidth, endWidth; public bool emitting = true; public void Clear() { } }
    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public float characterSize = 1;
        public int fontSize;
        public Font font;
        public TextAnchor anchor;
        public TextAlignment alignment;
    }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    // An orthographic camera by default: world units map to the screen through orthographicSize and aspect.
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.live.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        public static Camera current => main;
        public static Camera[] allCameras => Object.FindObjectsOfType<Camera>();
        public static int allCamerasCount => allCameras.Length;
        public bool orthographic = true;
        public float orthographicSize = 6.4f, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
        public int cullingMask = -1;
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;
        public Rect rect = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture;
        public float aspect => pixelWidth / (float)pixelHeight;
        public int pixelWidth => Mathf.RoundToInt(Screen.width * rect.width);
        public int pixelHeight => Mathf.RoundToInt(Screen.height * rect.height);
        public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight);
        float UnitsPerPixel => 2 * orthographicSize / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 local = new Vector3((p.x - pixelRect.x - pixelWidth / 2f) * UnitsPerPixel, (p.y - pixelRect.y - pixelHeight / 2f) * UnitsPerPixel, p.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            return new Vector3(local.x / UnitsPerPixel + pixelRect.x + pixelWidth / 2f, local.y / UnitsPerPixel + pixelRect.y + pixelHeight / 2f, local.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * pixelWidth + pixelRect.x, v.y * pixelHeight + pixelRect.y, v.z));
        public Vector3 WorldToViewportPoint(Vector3 w) { Vector3 s = WorldToScreenPoint(w); return new Vector3((s.x - pixelRect.x) / pixelWidth, (s.y - pixelRect.y) / pixelHeight, s.z); }
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3((p.x - pixelRect.x) / pixelWidth, (p.y - pixelRect.y) / pixelHeight, p.z);
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
        public void Render() { }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder, sortingLayerID;
        public string sortingLayerName = "Default";
        public RenderMode renderMode;
        public Camera worldCamera;
        public float planeDistance = 100, scaleFactor = 1;
        public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
        public Canvas rootCanvas { get { Canvas c = this; foreach (Canvas p in GetComponentsInParent<Canvas>()) c = p; return c; } }
        public static void ForceUpdateCanvases() { }
    }
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
    }
    public class CanvasRenderer : Component { public void SetAlpha(float a) { } public float GetAlpha() => 1; }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying => playing;
        public bool isStopped => !playing;
        public bool isPaused { get; private set; }
        public bool loop;
        public float duration = 1, startDelay, startLifetime = 1, startSpeed = 1, startSize = 1, playbackSpeed = 1;
        public Color startColor = Color.white;
        public int particleCount => 0;
        public bool playOnAwake = true;
        public MainModule main => new MainModule(this);
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem p) { ps = p; }
            public bool loop { get => ps.loop; set => ps.loop = value; }
            public float duration => ps.duration;
            public MinMaxGradient startColor { get => new MinMaxGradient(ps.startColor); set => ps.startColor = value.color; }
            public float simulationSpeed { get => ps.playbackSpeed; set => ps.playbackSpeed = value; }
        }
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color c) { color = c; }
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
        }
        public void Play() => Play(true);
        public void Play(bool withChildren) { playing = true; isPaused = false; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.Play(false); }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { playing = false; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.Stop(false); }
        public void Pause() { isPaused = true; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public void Emit(int n) { }
        public bool IsAlive() => playing && loop;
        public bool IsAlive(bool withChildren) => IsAlive();
    }

    public class RuntimeAnimatorController : Object { }
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public AnimationClip this[string name] { get => overrides.TryGetValue(name, out AnimationClip c) ? c : null; set => overrides[name] = value; }
    }
    public class AnimationClip : Object { public float length; public bool legacy; }
    public struct AnimatorStateInfo
    {
        internal int hash;
        public float normalizedTime, length;
        public bool IsName(string n) => Animator.StringToHash(n) == hash || Animator.StringToHash(n.Substring(n.LastIndexOf('.') + 1)) == hash;
        public int shortNameHash => hash;
        public int fullPathHash => hash;
    }

    // Plays a state that ends at once; parameters are stored.
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        int state;
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1;
        public bool applyRootMotion;
        public string lastPlayed { get; private set; }
        public static int StringToHash(string n) { unchecked { int h = 17; foreach (char c in n) h = h * 31 + c; return h; } }
        public void Play(string s) => Play(s, -1, 0);
        public void Play(string s, int layer) => Play(s, layer, 0);
        public void Play(string s, int layer, float t) { lastPlayed = s; state = StringToHash(s); }
        public void Play(int hash) { state = hash; }
        public void CrossFade(string s, float d) => Play(s);
        public void SetTrigger(string n) { parameters[StringToHash(n)] = true; lastPlayed = n; }
        public void ResetTrigger(string n) => parameters.Remove(StringToHash(n));
        public void SetBool(string n, bool v) => parameters[StringToHash(n)] = v;
        public bool GetBool(string n) => parameters.TryGetValue(StringToHash(n), out object v) && (bool)v;
        public void SetInteger(string n, int v) => parameters[StringToHash(n)] = v;
        public int GetInteger(string n) => parameters.TryGetValue(StringToHash(n), out object v) ? (int)v : 0;
        public void SetFloat(string n, float v) => parameters[StringToHash(n)] = v;
        public float GetFloat(string n) => parameters.TryGetValue(StringToHash(n), out object v) ? (float)v : 0;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { hash = state, normalizedTime = 1, length = 0 };
        public void Rebind() { }
        public void Update(float dt) { }
    }
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public bool isPlaying => false;
        public bool Play() => true;
        public bool Play(string n) => true;
        public void Stop() { }
        public bool IsPlaying(string n) => false;
    }

    public class AudioClip : Object
    {
        public float length;
        public int samples, channels = 1, frequency = 44100;
    }
    public class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip;
        public float volume = 1, pitch = 1, time, spatialBlend, panStereo;
        public bool loop, mute, playOnAwake = true, ignoreListenerPause;
        public int priority = 128;
        public bool isPlaying => playing && !AudioListener.pause && (loop || clip == null || clip.length <= 0 ? playing : playing);
        public void Play() { playing = clip != null; time = 0; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float d) => Play();
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float v) { }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        public void UnPause() { playing = clip != null; }
    }
    public class AudioListener : Behaviour
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size));
    }
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * 2 * radius * transform.lossyScale.x);
    }
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public virtual bool Overlaps(Vector2 c, float r) => Vector2.Distance(transform.TransformPoint(offset), c) <= r;
        public virtual bool OverlapPoint(Vector2 p) => Overlaps(p, 0);
        public Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.zero);
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public override bool Overlaps(Vector2 c, float r) => Vector2.Distance(transform.TransformPoint(offset), c) <= r + radius * Mathf.Abs(transform.lossyScale.x);
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override bool Overlaps(Vector2 c, float r)
        {
            Vector2 l = transform.InverseTransformPoint(c) - (Vector3)offset;
            Vector2 half = size / 2, d = new Vector2(Mathf.Max(Mathf.Abs(l.x) - half.x, 0), Mathf.Max(Mathf.Abs(l.y) - half.y, 0));
            return Vector2.Scale(d, transform.lossyScale).magnitude <= r;
        }
    }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, gravityScale = 1, mass = 1, drag, angularDrag;
        public bool isKinematic, simulated = true;
        public RigidbodyType2D bodyType;
        public void AddForce(Vector2 f) { }
        public void AddTorque(float t) { }
        public void MovePosition(Vector2 p) => transform.position = p;
    }
    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;
        public Transform transform => collider?.transform;
    }

    // Plain geometry over enabled colliders of active objects; no dynamics.
    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray.origin, ray.direction, float.PositiveInfinity, -1);
        public static RaycastHit[] RaycastAll(Ray ray, float max) => RaycastAll(ray.origin, ray.direction, max, -1);
        public static RaycastHit[] RaycastAll(Ray ray, float max, int mask) => RaycastAll(ray.origin, ray.direction, max, mask);
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 dir, float max = float.PositiveInfinity, int mask = -1)
        {
            dir = dir.normalized;
            var hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (mask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float tmin = 0, tmax = max;
                bool hit = true;
                for (int i = 0; i < 3 && hit; i++)
                {
                    if (Mathf.Abs(dir[i]) < 1e-8f) { hit = origin[i] >= b.min[i] && origin[i] <= b.max[i]; continue; }
                    float t1 = (b.min[i] - origin[i]) / dir[i], t2 = (b.max[i] - origin[i]) / dir[i];
                    tmin = Mathf.Max(tmin, Mathf.Min(t1, t2)); tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
                    hit = tmin <= tmax;
                }
                if (hit) hits.Add(new RaycastHit { collider = c, distance = tmin, point = origin + dir * tmin });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hit, float max, int mask = -1)
        {
            RaycastHit[] all = RaycastAll(ray.origin, ray.direction, max, mask);
            hit = all.FirstOrDefault();
            return all.Length > 0;
        }
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => OverlapCircleAll(point, radius, -1);
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int mask) =>
            Object.FindObjectsOfType<Collider2D>().Where(c => (mask & (1 << c.gameObject.layer)) != 0 && c.Overlaps(point, radius)).ToArray();
        public static Collider2D OverlapCircle(Vector2 point, float radius, int mask = -1) => OverlapCircleAll(point, radius, mask).FirstOrDefault();
        public static Collider2D OverlapPoint(Vector2 point, int mask = -1) => OverlapCircleAll(point, 0, mask).FirstOrDefault();
    }

    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; }
    }
    public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }
    public class GUIContent { public string text; public GUIContent(string t) { text = t; } }
    public static class GUI
    {
        public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
        public static int depth;
        public static bool enabled = true;
        public static void Label(Rect r, string text) { }
        public static void Label(Rect r, string text, GUIStyle s) { }
        public static void Label(Rect r, Texture image, GUIStyle s) { }
        public static bool Button(Rect r, string text) => false;
        public static bool Button(Rect r, string text, GUIStyle s) => false;
        public static void Box(Rect r, string text) { }
        public static void DrawTexture(Rect r, Texture t) { }
        public static string TextField(Rect r, string text) => text;
    }
    public static class GUILayout
    {
        public static void Label(string text, params object[] options) { }
        public static bool Button(string text, params object[] options) => false;
    }
}
