// Stand-in for UnityEngine's built-in components and assets: renderers, materials, textures, sprites, cameras,
// canvases, particles, animators, audio, colliders and plain physics queries. State only; nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, whereas Unity's Shader.Find returns null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Material() { }
        public Material(Shader s) { }
        public void SetColor(string n, Color c) => props[n] = c;
        public Color GetColor(string n) => props.TryGetValue(n, out object v) ? (Color)v : Color.white;
    }

    public class Texture : Object
    {
        public int width { get; protected set; } = 4;
        public int height { get; protected set; } = 4;
    }

    public class Texture2D : Texture
    {
        public Texture2D() : this(4, 4) { }
        public Texture2D(int w, int h) : this(w, h, TextureFormat.RGBA32, false) { }
        public Texture2D(int w, int h, TextureFormat f, bool mipmap) { width = w; height = h; }
        /// <summary>
        /// Pixel writes and reads do nothing, and EncodeToPNG returns an empty array where Unity
        /// returns PNG bytes.
        /// </summary>
        public void SetPixels(Color[] c) { }
        public void Apply() { }
        public void ReadPixels(Rect r, int x, int y) { }
        public byte[] EncodeToPNG() => new byte[0];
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
    }

    public class Sprite : Object
    {
        /// <summary>
        /// The rect and pivot are ignored and no texture is kept; only the texture's name carries
        /// over.
        /// </summary>
        public static Sprite Create(Texture2D t, Rect r, Vector2 pivot) => new Sprite { name = t?.name ?? "" };
    }

    public class Font : Object { }

    public class Renderer : Component
    {
        Material mat = new Material();
        public int sortingOrder;
        public Material material { get => mat; set => mat = value; }
        public virtual Bounds bounds => new Bounds(transform.position, lossySize());
        protected virtual Vector3 lossySize() => Vector3.Scale(transform.lossyScale, Vector3.one);
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public void Clear() { } }
    public class TextMesh : Component
    {
        public string text = "";
    }

    // An orthographic camera by default: world units map to the screen through orthographicSize and aspect.
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.live.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        public float orthographicSize = 6.4f, nearClipPlane = 0.3f;
        public int cullingMask = -1;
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
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
        public void Render() { }
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true, ignoreParentGroups;
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool loop;
        public MainModule main => new MainModule();
        public struct MainModule { }
        public void Play() => Play(true);
        public void Play(bool withChildren) { playing = true; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.Play(false); }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { playing = false; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.Stop(false); }
        /// <summary>
        /// True only for a playing, looping system; Unity's IsAlive is also true while a
        /// non-looping system still emits or has live particles.
        /// </summary>
        public bool IsAlive() => playing && loop;
    }

    public class RuntimeAnimatorController : Object { }
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public RuntimeAnimatorController runtimeAnimatorController;
    }
    public struct AnimatorStateInfo
    {
        public float normalizedTime, length;
    }

    // Plays a state that ends at once.
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public void Play(string s) { }
        public void SetBool(string n, bool v) { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { normalizedTime = 1, length = 0 };
    }

    public class AudioClip : Object
    {
        public float length;
    }
    public class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip;
        public float volume = 1;
        public bool loop, playOnAwake = true;
        /// <summary>
        /// This stays true after Play until Stop, whatever the clip length or loop flag, except
        /// while AudioListener.pause is set; Unity's turns false when a non-looping clip ends.
        /// </summary>
        public bool isPlaying => playing && !AudioListener.pause && (loop || clip == null || clip.length <= 0 ? playing : playing);
        public void Play() { playing = clip != null; }
        public void Stop() { playing = false; }
    }
    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size));
    }
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public virtual bool Overlaps(Vector2 c, float r) => Vector2.Distance(transform.TransformPoint(offset), c) <= r;
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public override bool Overlaps(Vector2 c, float r) => Vector2.Distance(transform.TransformPoint(offset), c) <= r + radius * Mathf.Abs(transform.lossyScale.x);
    }
    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider?.gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    // Plain geometry over enabled colliders of active objects; no dynamics.
    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray.origin, ray.direction, float.PositiveInfinity, -1);
        /// <summary>
        /// Colliders are tested as axis-aligned boxes, hits are sorted nearest first, and a box
        /// holding the origin is hit at distance 0; Unity's RaycastAll leaves order unspecified and
        /// misses colliders the ray starts in.
        /// </summary>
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
                if (hit) hits.Add(new RaycastHit { collider = c, distance = tmin });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => OverlapCircleAll(point, radius, -1);
        /// <summary>
        /// Disabled colliders are not filtered out here, unlike Unity, which leaves them out of its
        /// queries.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int mask) =>
            Object.FindObjectsOfType<Collider2D>().Where(c => (mask & (1 << c.gameObject.layer)) != 0 && c.Overlaps(point, radius)).ToArray();
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyle() { }
    }
    public class GUIStyleState { public Texture2D background; }
    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        public static void Label(Rect r, Texture image, GUIStyle s) { }
    }
}
